// The engine's host part: builds the five scenes and their prefabs in code, with the fields that
// the scripts read wired and each button naming the component method it calls. Sprites and clips
// are blank named placeholders.
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Engine.Start loads Init directly, and the other scenes load only through
        // SceneManager.LoadScene, whose name must be one of these five strings or
        // Engine.RequestScene throws.
        Engine.AddScene("Init", Init);
        Engine.AddScene("Title", Title);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Setting", Setting);
        Engine.AddScene("Archive", Archive);
    }

    /// <summary>
    /// Without a parent the object is a scene root: Engine.Roots lists it, and the next scene load
    /// destroys it unless it has been kept.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// The position is local, so it is measured from the parent's origin rather than the world's.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y)
    {
        var go = Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    static Button Btn(string name, Transform parent, Component target, string method)
    {
        return Press(Obj(name, parent), target, method);
    }

    /// <summary>
    /// The method is given as a string, so renaming a script method means changing every name
    /// passed here.
    /// </summary>
    static Button Press(GameObject go, Component target, string method)
    {
        var button = go.AddComponent<Button>();
        button.OnClick(target, method);
        return button;
    }

    /// <summary>
    /// Names are the prefix plus the index; for example, Sprites("long_icon_", 23) gives
    /// long_icon_0 to long_icon_22, and Show prints those names in angle brackets.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite(prefix + i);
        return sprites;
    }

    /// <summary>
    /// The field is looked up on the runtime type only, so a private field declared in a base class
    /// is not found. A wrong name makes GetField return null, and then SetValue throws a
    /// NullReferenceException.
    /// </summary>
    static void SetPrivate(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Init: one kept root holding the managers.
    static void Init()
    {
        var root = Obj("AppManager");
        // Engine.Load collects every script added while this builder runs and calls Awake on each
        // only after the builder returns. The fields set below are therefore already in place when
        // the managers wake.
        var app = root.AddComponent<AppManager>();
        root.AddComponent<IncremeterManager>();
        var sound = root.AddComponent<SoundManager>();
        var popUps = root.AddComponent<PopUpManager>();
        var achieve = root.AddComponent<AchieveManager>();
        root.AddComponent<AppPurchaseManager>();
        app.adfuri = root.AddComponent<AdfurikunMovieRewardUtility>();
        app.Google = root.AddComponent<GoogleAnalyticsV3>();

        // Enum.GetNames orders names by value, and SeDataIndex runs from BUTTON = 0 to COIN4 = 9.
        // That makes clips[i] the clip for (SeDataIndex)i; for example, COIN3 gives se_coin3.
        string[] se = Enum.GetNames(typeof(SeDataIndex));
        var clips = new AudioClip[se.Length];
        for (int i = 0; i < se.Length; i++) clips[i] = new AudioClip("se_" + se[i].ToLowerInvariant());
        SetPrivate(sound, "_seClips", clips);
        // The music source is a child of the managers' root, so it shares that root's lifetime.
        // When played, it prints bgm_game.
        sound.GameBgm = Obj("GameBgm", root.transform).AddComponent<AudioSource>();
        sound.GameBgm.clip = new AudioClip("bgm_game");
        sound.GameBgm.loop = true;

        // Both arrays hold 23 sprites, numbered 0 to 22, so each index names the long and square
        // icon of the same entry.
        achieve.LongIcon = Sprites("long_icon_", 23);
        achieve.SquareIcon = Sprites("square_icon_", 23);

        // Each popup is a prefab, built outside the scene and never shown, found or updated until
        // something clones it with Instantiate. The clone's dialog fields then point at the
        // clone's own labels and pictures, not the prefab's.
        popUps.defaultPopUpPrefab = Dialog<DefaultPopUpDialog>("DefaultPopUp", null, "OK", "Close");
        popUps.SaveBankruptPopUpPrefab = Dialog<DefaultPopUpDialog>("SaveBankruptPopUp", null, "OK", "Close");
        popUps.AdFinishedPopUpPrefab = Dialog<DefaultPopUpDialog>("AdFinishedPopUp", null, "OK", "Close");
        // Here Buy calls BuyItem and Cancel calls Close on the dialog component. ItemName,
        // ItemValue, ItemCost and Icon are extra children that the lambda adds before the buttons.
        popUps.BuyFirstItemPopUpPrefab = Dialog<BuyFirstItemPopUpDialog>("BuyFirstItemPopUp", d =>
        {
            d.ItemName = Label("ItemName", d.transform);
            d.ItemValue = Label("ItemValue", d.transform);
            d.ItemCost = Label("ItemCost", d.transform);
            d.Icon = Picture("Icon", d.transform);
        }, "Buy", "BuyItem", "Cancel", "Close");
        popUps.BuySpecialItemPopUpPrefab = Dialog<BuySpecialItemPopUpDialog>("BuySpecialItemPopUp", d =>
        {
            d.ItemName = Label("ItemName", d.transform);
            d.ItemValue = Label("ItemValue", d.transform);
            d.ItemCost = Label("ItemCost", d.transform);
            d.Icon = Picture("Icon", d.transform);
        }, "Buy", "BuyItem", "Cancel", "Close");
        popUps.AdPopUpPrefab = Dialog<AdPopUpDialog>("AdPopUp", null, "Watch", "ClickStartAd", "Cancel", "Close");
        popUps.WakeUpNoCameraPopUpPrefab = Dialog<WakeUpPopUpDialog>("WakeUpNoCameraPopUp",
            d => d.IdleIncomeText = Label("IdleIncome", d.transform), "OK", "ClickOK", "BuyCamera", "ClickBuyCamera");
        // Unlike the no-camera variant, this prefab gets no IdleIncome label, so IdleIncomeText is
        // not set here.
        popUps.WakeUpWithCameraPopUpPrefab = Dialog<WakeUpPopUpDialog>("WakeUpWithCameraPopUp", null, "OK", "ClickOK");
        popUps.BankruptPopUpPrefab = Dialog<BankruptPopUpDialog>("BankruptPopUp", null, "Restart", "ClickRestart", "Buy", "ClickBuyItem");
        popUps.AchievePopUpPrefab = Dialog<AchievePopUpDialog>("AchievePopUp", d =>
        {
            d.Title = Label("Title", d.transform);
            d.icon = Picture("Icon", d.transform);
        }, "OK", "Close");
        popUps.GatyaPopUpPrefab = Dialog<GachaPopUpDialog>("GachaPopUp", d =>
        {
            d.Title = Label("Title", d.transform);
            d.Icon = Picture("Icon", d.transform);
            d.Decription = Label("Description", d.transform);
            d.Value = Label("Value", d.transform);
            d.BikeTween = Obj("Bike", d.transform).AddComponent<EasyTween>();
        }, "OK", "ClickOK");
    }

    /// <summary>A dialog prefab: its component, a message, its buttons (name, method pairs) and the opening tween.</summary>
    static GameObject Dialog<T>(string name, Action<T> fields, params string[] buttons) where T : DefaultPopUpDialog
    {
        // Children are added in order: message, then the fields lambda's children, then the
        // buttons, which is also the order Show lists them in.
        return Engine.Prefab(() =>
        {
            var go = Obj(name);
            var dialog = go.AddComponent<T>();
            dialog.message = Label("message", go.transform);
            // The tween sits on the dialog root itself, and EasyTweenStart points at it. Show
            // reports its state as (open) or (closed) on the dialog's line.
            go.AddComponent<ActivateOnEnable>().EasyTweenStart = go.AddComponent<EasyTween>();
            // The plain dialogs pass null for fields, hence the null-conditional call; Node below
            // has no such check.
            fields?.Invoke(dialog);
            // Buttons are read in pairs, name then method. ("OK", "ClickOK", "BuyCamera",
            // "ClickBuyCamera") makes two buttons, and an odd count throws
            // IndexOutOfRangeException at buttons[i + 1].
            for (int i = 0; i < buttons.Length; i += 2) Btn(buttons[i], go.transform, dialog, buttons[i + 1]);
            return go;
        });
    }

    static void Title()
    {
        var root = Obj("Title");
        var title = root.AddComponent<TitleManager>();
        Btn("Start", root.transform, title, "GoToGame");
        title.GameCenterBtn = Btn("GameCenter", root.transform, title, "GoTOGameCenter").gameObject;
    }

    static void Game()
    {
        // A camera in the loaded scene lets Camera.main, which searches active components, return
        // it. ScreenToWorldPoint then returns positions unchanged.
        Obj("Main Camera").AddComponent<Camera>();

        var skyObj = Obj("Sky");
        var sky = skyObj.AddComponent<SkyController>();
        sky.Sun = Obj("Sun", skyObj.transform);
        sky.Planet = Obj("Planet", skyObj.transform);
        sky.Clouds = new GameObject[3];
        for (int i = 0; i < sky.Clouds.Length; i++)
        {
            // The copy fixes each prefab's name at Cloud0, Cloud1 or Cloud2. Each cloud is only a
            // prefab, so none appears in the scene until it is cloned.
            int n = i;
            sky.Clouds[i] = Engine.Prefab(() =>
            {
                var cloud = Obj("Cloud" + n);
                cloud.AddComponent<CloudController>();
                return cloud;
            });
        }

        var root = Obj("Game");
        var game = root.AddComponent<GameManager>();
        game.CapitalTx = Label("Capital", root.transform);
        game.IncomeTx = Label("Income", root.transform);
        game.Base = Obj("Base", root.transform);
        // Default and Rival sit mirrored under Base at (-250, -200) and (250, -200).
        game.Default = Obj("Default", game.Base.transform, -250, -200);
        game.Rival = Obj("Rival", game.Base.transform, 250, -200);
        game.Buildings = new GameObject[13];
        for (int i = 0; i < game.Buildings.Length; i++)
        {
            // There are thirteen slots, with 9 and 12 left null. The others form a row at x = -330
            // + 60 * i, y = -150; for example, Building0 is at -330, Building5 at -30 and
            // Building11 at 330.
            if (i == 9 || i == 12) continue;
            game.Buildings[i] = Obj("Building" + i, game.Base.transform, -330 + 60 * i, -150);
            // Buildings start inactive, so Show and Click skip them until a script activates them.
            game.Buildings[i].SetActive(false);
        }
        game.BatchBase = Obj("Badges", root.transform);
        game.CoinPrefab = Engine.Prefab(() =>
        {
            var coin = Obj("Coin");
            // ParticleSystem here reports a particleCount of 0.
            coin.AddComponent<ParticleSystem>();
            coin.AddComponent<CoinDeleter>();
            return coin;
        });
        game.SmokePrefab = Engine.Prefab(() =>
        {
            var smoke = Obj("Smoke");
            smoke.AddComponent<SmokeDeleter>();
            return smoke;
        });
        game.TapTextPrefab = Engine.Prefab(() =>
        {
            var text = Obj("TapText");
            text.AddComponent<Text>();
            text.AddComponent<EasyTween>();
            text.AddComponent<TapTextDeleter>();
            return text;
        });
        // Walker and Bike use WalkerControler itself, while the cars and NewBiker use subclasses,
        // as the constraint on Mover requires.
        game.WalkerPrefab = Mover<WalkerControler>("Walker");
        game.Cars = new[] { Mover<CarController>("Car0"), Mover<CarController>("Car1") };
        game.BikePrefab = Mover<WalkerControler>("Bike");
        game.NewBikerPrefab = Mover<NewBikerController>("NewBiker");
        game.BatchPrefab = Engine.Prefab(() =>
        {
            var badge = Obj("Badge");
            badge.AddComponent<Image>();
            Label("Text", badge.transform);
            return badge;
        });

        Obj("Hand", root.transform);
        // Typing "click TapArea" presses this button, which calls TapCount on the GameManager.
        Btn("TapArea", root.transform, game, "TapCount");
        Btn("Archive", root.transform, game, "ClickArchiveBtn");
        Btn("Setting", root.transform, game, "ClickSettingBtn");

        ItemView(root.transform);
        GameList(root.transform);

        var links = Obj("Links", root.transform).AddComponent<CharisoLinkManager>();
        // This makes ITEM_SUM icons named game_icon_0 upward.
        links.Icons = Sprites("game_icon_", CharisoLinkManager.ITEM_SUM);
    }

    static GameObject Mover<T>(string name) where T : WalkerControler
    {
        return Engine.Prefab(() =>
        {
            var go = Obj(name);
            go.AddComponent<T>();
            return go;
        });
    }

    // The investment and shop lists: scroll view, two tabs and the note as four siblings.
    static void ItemView(Transform parent)
    {
        var viewObj = Obj("ItemView", parent);
        var view = viewObj.AddComponent<NormalItemView>();
        var scroll = Obj("ScrollView", viewObj.transform);
        view.Tween = scroll.AddComponent<EasyTween>();
        view.Content = Obj("Content", scroll.transform);
        // The tabs are kept as GameObjects. The badges below are children of the tabs, so hiding a
        // tab hides its badge too.
        view.NormalItemBtn = Btn("InvestTab", viewObj.transform, view, "ClickNormalItemBtn").gameObject;
        view.SpecialItemBtn = Btn("ShopTab", viewObj.transform, view, "ClickSpecialItemBtn").gameObject;
        view.NoteTop = Obj("NoteTop", viewObj.transform);
        view.Batch = Obj("Badge", view.NormalItemBtn.transform);
        view.BatchText = Label("Count", view.Batch.transform);
        view.SaleBatch = Obj("SaleBadge", view.SpecialItemBtn.transform);
        // CloseArea is parented to the Game root, not to ItemView, so hiding ItemView does not
        // hide it.
        view.CloseScrollViewArea = Btn("CloseArea", parent, view, "CloseScrollView").gameObject;

        // Each entry is itself the button, and tapping it calls ClickSelf on its NormalItemBtn.
        // Entries cloned from this prefab are named NormalItemNode(Clone), and that is the name
        // Click must be given.
        view.NormalItemNodePrefab = Node<NormalItemBtn>("NormalItemNode", "ClickSelf", item =>
        {
            item.Icon = Picture("Icon", item.transform);
            item.ItemNameTx = Label("Name", item.transform);
            item.ItemLvTx = Label("Level", item.transform);
            item.ItemCostTx = Label("Cost", item.transform);
            item.ItemValueTx = Label("Value", item.transform);
        });
        view.SpecialItemNodePrefab = Node<SpecialItemBtn>("SpecialItemNode", "ClickSelf", item =>
        {
            item.Icon = Picture("Icon", item.transform);
            item.ItemNameTx = Label("Name", item.transform);
            item.ItemDescriptionTx = Label("Description", item.transform);
            item.ItemCostTx = Label("Cost", item.transform);
            item.TimerBatch = Obj("TimerBadge", item.transform);
            item.timerTx = Label("Timer", item.TimerBatch.transform);
        });
    }

    /// <summary>A list entry prefab: its component, called by a tap on the entry, and the fields it reads.</summary>
    static GameObject Node<T>(string name, string method, Action<T> fields) where T : Component
    {
        // Press runs before fields, so the button and the item component share the node object.
        // fields is called without a null check, so every caller must pass a lambda.
        return Engine.Prefab(() =>
        {
            var node = Obj(name);
            var item = node.AddComponent<T>();
            Press(node, item, method);
            fields(item);
            return node;
        });
    }

    // The other games: its button, note and list.
    static void GameList(Transform parent)
    {
        var listObj = Obj("GameList", parent);
        var list = listObj.AddComponent<GameListView>();
        list.Btn = Btn("OtherGames", listObj.transform, list, "ClickChariBtn").gameObject;
        list.NoteTop = Obj("GameListNote", listObj.transform);
        var scroll = Obj("GameListScroll", listObj.transform);
        list.Tween = scroll.AddComponent<EasyTween>();
        list.Content = Obj("Games", scroll.transform);
        // Like CloseArea, this close button hangs off the Game root, outside GameList, so hiding
        // the list leaves it in place.
        list.CloseScrollViewArea = Btn("GameListClose", parent, list, "ClickCloseBtn").gameObject;
        list.GameBtnPrefab = Node<GameItemBtn>("GameButton", "Click", item =>
        {
            item.Icon = Picture("Icon", item.transform);
            item.PriceIcon = Picture("Price", item.transform);
            item.Title = Label("Title", item.transform);
            item.Description = Label("Description", item.transform);
            // Every clone refers to this one Sprite, because Instantiate remaps only objects
            // inside the cloned tree.
            item.FeeGame = new Sprite("fee_game");
        });
    }

    static void Setting()
    {
        var root = Obj("Setting");
        var setting = root.AddComponent<SettingManager>();
        // These names are what Show prints, as <on> or <off>, once the script puts a sprite on a
        // switch.
        setting.OnSprite = new Sprite("on");
        setting.OffSprite = new Sprite("off");
        setting.BgmBtn = Switch("BGM", root.transform, setting, "ClickBgmButton");
        setting.SeBtn = Switch("SE", root.transform, setting, "ClickSeButton");
        setting.NotiBtn = Switch("Notification", root.transform, setting, "ClickNotificationButton");
        setting.RestoreBtn = Switch("Restore", root.transform, setting, "ClickRestoreButton");
        Btn("BackTitle", root.transform, setting, "ClickBackTitleButton");
        Btn("Back", root.transform, setting, "ClickBackButton");
    }

    /// <summary>
    /// The added Image has no sprite, so Show prints none for the switch until a sprite is
    /// assigned.
    /// </summary>
    static Button Switch(string name, Transform parent, Component target, string method)
    {
        var button = Btn(name, parent, target, method);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    static void Archive()
    {
        var root = Obj("Archive");
        var archive = root.AddComponent<ArchiveManager>();
        archive.Content = Obj("Medals", root.transform);
        archive.allCapital = Label("AllCapital", root.transform);
        archive.speedIncome = Label("Speed", root.transform);
        // Each medal entry is a button calling Click. The ribbon's text label is nested under
        // Ribbon, so hiding Ribbon hides its text as well.
        archive.ArchievementMedalPrefab = Node<AchievementMedal>("Medal", "Click", item =>
        {
            item.Icon = Picture("Icon", item.transform);
            item.Ribon = Obj("Ribbon", item.transform);
            item.RibonTx = Label("RibbonText", item.Ribon.transform);
        });
        Btn("Back", root.transform, archive, "ClickBackButton");
    }
}
