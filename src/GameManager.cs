/*
 * Runs the main game screen. Each frame it refreshes the capital and income labels, advances
 * timers that spawn walkers, cars, bikes and ad popups under Base, and keeps the boost badge
 * column under BatchBase in step with DataManager. UpdateUI reads the unlock count that drives
 * both building visibility and every spawn interval, and Start calls it so UnlockItemNo is set
 * before the first Update. Taps arrive through TapCount, which adds capital, spawns a coin and an
 * income label, may launch a new biker and may remove the Hand object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameManager : SingletonMonoBehaviour<GameManager>
{
	/// <summary>
	/// Spawn geometry in Base's local space: walkers enter at BASE_L_X or BASE_R_X with a random Y
	/// inside the matching MIN..MAX band, and each ratio constant is passed to SetUpWalker as its
	/// third argument.
	/// </summary>
	public const float BASE_L_X = -360;
	const float BASE_L_Y_MAX = -210;
	const float BASE_L_Y_MIN = -254;
	public const float BASE_R_X = 360;
	const float BASE_R_Y_MAX = -258;
	const float BASE_R_Y_MIN = -302;
	/// <summary>
	/// Added to the walker spawn delay and used to scale the random walker and bike speeds.
	/// </summary>
	const float WALKER_SPEED = 0.8f;
	const float BASE_XY_RATIO = -0.061f;
	const float BASE_L_Y_CAR = -300f;
	const float BASE_R_Y_CAR = -445f; 
	const float BASE_XY_RATIO_CAR = -0.201f;
	const float BASE_L_Y_MAX_BIKE = -256;
	const float BASE_L_Y_MIN_BIKE = -486;
	const float BASE_R_Y_MAX_BIKE = -345;	  
	const float BASE_XY_RATIO_BIKE = -0.123f;
	public const float BASE_Y_DEAD = -550f;
	/// <summary>
	/// Base cooldown between new bikers, divided by intensity + 1 in CreateNewBiker.
	/// </summary>
	const float NEW_BIKER_LIMIT_TIME = 0.9f;

	public Text CapitalTx;
	public Text IncomeTx;

	public GameObject CoinPrefab;
	public GameObject SmokePrefab;
	public GameObject TapTextPrefab;
	public int UnlockItemNo;
	public GameObject Base;
	public GameObject WalkerPrefab;
	float walkerElapsed;
	float carElapsed;
	public GameObject[] Cars;
	float bikeElapsed;
	/// <summary>
	/// Indexed by normal item ID; UpdateUI shows the first UnlockItemNo entries and CreateNewBiker
	/// uses entries 4 and 5 as start points.
	/// </summary>
	public GameObject[] Buildings = new GameObject[ItemManager.NORMAL_ITEM_SUM];
	public GameObject BikePrefab;
	public GameObject NewBikerPrefab;
	/// <summary>
	/// Cycles from 0 up to the current intensity to pick the start point of the next new biker.
	/// </summary>
	int newBikerCount;
	/// <summary>
	/// Countdown in seconds: Update lowers it while it is non-negative, and CreateNewBiker spawns
	/// nothing while it is above zero.
	/// </summary>
	float newBikerElapsed;
	float adElapsed;
	public GameObject Default;
	public GameObject Rival;
	public GameObject BatchBase;
	public GameObject BatchPrefab;
	/// <summary>
	/// Stays true until the Hand object has been destroyed, so RemoveHand stops searching after
	/// that.
	/// </summary>
	bool isHand;

	void Start ()
	{
		this.walkerElapsed = 0f;
		UpdateUI ();
		// Set before RemoveHand so the capital check runs once on load as well as on every tap.
		this.isHand = true;
		RemoveHand ();
	}

	void OnApplicationPause(bool pauseStatus){
	}

	void Update ()
	{
		this.CapitalTx.text = IncremeterManager.Instance.GetCapitalSepCumma () + "C";
		this.IncomeTx.text = "秒速" + IncremeterManager.Instance.GetIncomeSepCumma () + "台";
		if (DataManager.IsActive400Boost () || DataManager.IsActive2000Boost ()) {
			IncomeTx.color = Color.red;
		} else {
			IncomeTx.color = Color.black;
		}
		
		if (IncremeterManager.Instance.isCountedSleepingCapita) {
			IncremeterManager.Instance.CheckSleepingCapital ();
		}

		this.walkerElapsed += Time.deltaTime;
		// More unlocks mean shorter gaps, and the gap halves past six unlocks: 3 unlocks give 10.8
		// s, 6 give 7.8 s, 8 give 3.3 s.
		float walkerDelaySec = (UnlockItemNo > 6) ? (13 - UnlockItemNo) * 0.5f + WALKER_SPEED : 13 - UnlockItemNo + WALKER_SPEED;

		if (this.walkerElapsed >= walkerDelaySec) {
			this.walkerElapsed = 0f;
			this.CreateWalker ();
		}
		
		this.carElapsed += Time.deltaTime;
		// Owning item 9 switches the car timer over to spawning bikes.
		bool isBouhtCarCompany = (DataManager.GetNormalItemLevel (9) >= 1) ? true : false; 
		// With item 9 owned and 10 unlocks the gap is 1.8 s; without it and with 2 unlocks it is 9
		// s.
		float carDelaySec = (isBouhtCarCompany) ? (13 - UnlockItemNo) * 0.5f + 0.3f : (12 - UnlockItemNo) * 0.5f + 4f;
		if (carElapsed > carDelaySec) {
			carElapsed = 0f;
			if (isBouhtCarCompany) {
				CreateBike (isBouhtCarCompany);
			} else {
				this.CreateCar ();
			}
		}

		// The separate bike timer runs only before item 9 is owned and not at zero unlocks; with 4
		// unlocks its gap is 5.2 s.
		if (!isBouhtCarCompany && UnlockItemNo != 0) {
			this.bikeElapsed += Time.deltaTime;
			float bikeDelaySec = (10 - UnlockItemNo) * 0.5f + 2.2f;
			if (this.bikeElapsed > bikeDelaySec) {
				this.bikeElapsed = 0f;
				this.CreateBike (isBouhtCarCompany);
			}
		}

		// Stops once at or below zero and may end slightly negative, which CreateNewBiker treats
		// as ready.
		if(newBikerElapsed >= 0f){
			newBikerElapsed -= Time.deltaTime;
		}

		adElapsed += Time.deltaTime;
		// adElapsed is reset only when the popup is shown, so once the idle time has passed the
		// popup appears on the first frame in which the other two conditions also hold.
		if (this.adElapsed > DataManager.BOOST_AD_GAME_STARTING_IDLE_TIME && !DataManager.IsIdlingAdBoost () && AppManager.Instance.IsPreparedAdMovie ()) {
			this.adElapsed = 0f;
			PopUpManager.Instance.PopAdPopUp ();
		}

		UpdateBatch ();
	}

	void UpdateBatch(){
		// Badges are looked up by name every frame; these names are the only record of which
		// badges exist, so a badge with a different name would be recreated each frame.
		// GameObject.Find only returns active objects.
		GameObject batchAd = GameObject.Find ("B_Ad");
		GameObject batch4b = GameObject.Find ("B_4b");
		GameObject batch20b = GameObject.Find ("B_20b");
		GameObject batchCam = GameObject.Find ("B_Cam");
		
		if (DataManager.IsActiveAdBoost ()) {
			if(batchAd == null)
			{
				// The ad badge keeps the prefab's text and sprite; the other badges get a
				// percentage label and an icon from AchieveManager.SquareIcon.
				batchAd = Instantiate(BatchPrefab);
				batchAd.transform.SetParent(BatchBase.transform);
				batchAd.name = "B_Ad";
				// Scale is reset after SetParent because reparenting keeps the world transform and
				// changes the local scale.
				batchAd.transform.localScale = new Vector3 (1, 1, 1);
			}
		}else{
			if(batchAd != null)
			{
				Destroy(batchAd);
			}
		}
		
		if (DataManager.IsActive400Boost ()) {
			if(batch4b == null)
			{
				batch4b = Instantiate(BatchPrefab);
				batch4b.transform.SetParent(BatchBase.transform);
				batch4b.transform.localScale = new Vector3 (1, 1, 1);
				batch4b.name = "B_4b";
				batch4b.transform.FindChild("Text").GetComponent<Text>().text = DataManager.GetPowerPercentage(DataManager.Get400BoostPower());
				batch4b.GetComponent<Image>().sprite = AchieveManager.Instance.SquareIcon[13];
			}
		}else{
			if(batch4b != null)
			{
				Destroy(batch4b);
			}
		}
		
		if (DataManager.IsActive2000Boost ()) {
			if(batch20b == null)
			{
				batch20b = Instantiate(BatchPrefab);
				batch20b.transform.SetParent(BatchBase.transform);
				batch20b.transform.localScale = new Vector3 (1, 1, 1);
				batch20b.name = "B_20b";
				batch20b.transform.FindChild("Text").GetComponent<Text>().text = DataManager.GetPowerPercentage(DataManager.Get2000BoostPower());
				batch20b.GetComponent<Image>().sprite = AchieveManager.Instance.SquareIcon[14];
			}
		}else{
			if(batch20b != null)
			{
				Destroy(batch20b);
			}
		}
		
		if (DataManager.IsActiveCamera ()) {
			if(batchCam == null)
			{
				batchCam = Instantiate(BatchPrefab);
				batchCam.transform.SetParent(BatchBase.transform);
				batchCam.transform.localScale = new Vector3 (1, 1, 1);
				batchCam.name = "B_Cam";
				batchCam.transform.FindChild("Text").GetComponent<Text>().text = DataManager.GetPowerPercentage(DataManager.GetSleepingWithCameraPower());
				batchCam.GetComponent<Image>().sprite = AchieveManager.Instance.SquareIcon[15];
			}
		}else{
			if(batchCam != null)
			{
				Destroy(batchCam);
			}

		}

		// Stacks badges downward from (25, -25) in 100-unit steps, so the third child sits at y
		// -225. Destroy takes effect at the end of the frame, so a badge destroyed above keeps its
		// slot until the next pass.
		for (int i=0; i<BatchBase.transform.childCount; i++) {
			Transform child = BatchBase.transform.GetChild(i);
			child.localPosition = new Vector3 (25, -25 - 100 * i, 0);

		}
		
		
	}
	
	void CreateWalker ()
	{
		GameObject walker = Instantiate (WalkerPrefab);
		// The prefab's local scale is saved before SetParent and restored afterwards, because
		// SetParent keeps the world transform and would change it.
		var scale = walker.transform.localScale;
		walker.transform.SetParent (this.Base.transform);
		// About half the walkers start on the left edge with the left Y band and the rest on the
		// right; the flag is passed on to SetUpWalker.
		bool rightORleft = (UnityEngine.Random.value >= 0.5) ? true : false;
		if (rightORleft) {	
			walker.transform.localPosition = new Vector3 (BASE_L_X, UnityEngine.Random.Range (BASE_L_Y_MIN, BASE_L_Y_MAX), -1);
		} else {
			walker.transform.localPosition = new Vector3 (BASE_R_X, UnityEngine.Random.Range (BASE_R_Y_MIN, BASE_R_Y_MAX), -1);
		}

		// Speed ranges from 0.528 to 0.928, that is 0.528 plus 0.8 × 0.5 × a random value from 0
		// to 1.
		walker.GetComponent<WalkerControler> ().SetUpWalker (rightORleft, 0.52800006f + WALKER_SPEED * 0.5f * UnityEngine.Random.value, BASE_XY_RATIO);
		walker.transform.localScale = scale;
	}

	void CreateCar ()
	{
		// The int overload excludes 2, so id is 0 or 1 and Cars needs at least two entries.
		int id = UnityEngine.Random.Range (0, 2);
		GameObject car = Instantiate (Cars [id]);
		var scale = car.transform.localScale;
		car.transform.SetParent (this.Base.transform);
		float chokuX = -100;
		// Starts 100 units left of the edge, and its Y is raised by -100 × -0.201 = 20.1, giving a
		// position of (-460, -279.9).
		float baseY = chokuX * BASE_XY_RATIO_CAR;
		car.transform.localPosition = new Vector3 (BASE_L_X + chokuX, BASE_L_Y_CAR + baseY, 0f);
		
		car.GetComponent<CarController> ().SetUpWalker (true, 4f, BASE_XY_RATIO_CAR);
		car.transform.localScale = scale;
	}
	
	void CreateBike(bool isBouhtCarCompany){ //低速の車
		GameObject bike = Instantiate (BikePrefab);
		var scale = bike.transform.localScale;
		bike.transform.SetParent (this.Base.transform);
		// Before item 9 is owned, bikes share one lane at BASE_L_Y_MAX_BIKE; after that each gets
		// a random Y between the two bike bounds.
		if (!isBouhtCarCompany) {
			bike.transform.localPosition = new Vector3 (BASE_L_X, BASE_L_Y_MAX_BIKE, 0);
		} else {
			bike.transform.localPosition = new Vector3 (BASE_L_X, UnityEngine.Random.Range (BASE_L_Y_MAX_BIKE, BASE_L_Y_MIN_BIKE), 0);
		}
		// Moves it to the first child of Base, ahead of every other spawned object in sibling
		// order.
		bike.transform.SetSiblingIndex(0);
		
		
		// Speed ranges from 1.2 to 2.0.
		bike.GetComponent<WalkerControler> ().SetUpWalker (true, 1.2f + WALKER_SPEED * UnityEngine.Random.value, BASE_XY_RATIO_BIKE);
		bike.transform.localScale = scale;
	}

	void CreateNewBiker(){
		if (newBikerElapsed > 0f)
			return;
		GameObject newBiker = Instantiate (NewBikerPrefab);
		var scale = newBiker.transform.localScale;
		newBiker.transform.SetParent (this.Base.transform);
		Vector3 startPos = new Vector3 ();
		float heightAdjust = 0f;
		int newBikerIntensity = 0;
		// Intensity is 2 with more than five unlocks and item 5 owned, 1 with more than four
		// unlocks and item 4 owned, and 0 otherwise. It sets how many start points are cycled and
		// how short the cooldown is.
		if (UnlockItemNo > 5 && DataManager.GetNormalItemLevel (5) > 0) {
			newBikerIntensity = 2;
		} else if (UnlockItemNo > 4 && DataManager.GetNormalItemLevel (4) > 0) {
			newBikerIntensity = 1;
		}
		// The start point follows newBikerCount: 0 uses Default, 1 uses Buildings[4] and 2 uses
		// Buildings[5], each with its own heightAdjust for SetUpNewBiker.
		switch (newBikerCount) {
		case 0:
			startPos = new Vector3 (Default.transform.localPosition.x, Default.transform.localPosition.y, 0);
			heightAdjust = 70f;
			break;
		case 1:
			startPos = new Vector3 (Buildings [4].transform.localPosition.x, Buildings [4].transform.localPosition.y, 0);
			heightAdjust = 50f;
			break;
		case 2:
			startPos = new Vector3 (Buildings [5].transform.localPosition.x, Buildings [5].transform.localPosition.y, 0);
			heightAdjust = 95f;
			break;
		}
		newBiker.transform.localPosition = startPos;
		
		
		newBiker.GetComponent<NewBikerController> ().SetUpNewBiker (true, 2f + UnityEngine.Random.value, BASE_XY_RATIO_BIKE, heightAdjust);
		newBiker.transform.localScale = scale;
		// Placed directly after Buildings[5] in sibling order.
		int index = Buildings [5].transform.GetSiblingIndex () + 1;
		newBiker.transform.SetSiblingIndex (index);
		newBikerCount++;
		// At intensity 1 the counts run 0, 1, 0, 1, alternating between Default and Buildings[4].
		if (newBikerCount > newBikerIntensity) {
			newBikerCount = 0;
		}
		// The cooldown is 0.9 s at intensity 0, 0.45 s at 1 and 0.3 s at 2.
		newBikerElapsed = NEW_BIKER_LIMIT_TIME / (newBikerIntensity + 1);
	}

	public void UpdateUI ()
	{
		UnlockItemNo = DataManager.GetUnlockItemNomber();
		NormalItemView.Instance.ResetCostsListAndUi ();
		if (UnlockItemNo > 3) {
			// Default and Rival are only ever hidden here; AllResetUI shows them again.
			Default.SetActive (false);
		}
		if (UnlockItemNo > 5) {
			Rival.SetActive (false);
		}
		// Shows the buildings whose index is below UnlockItemNo, skipping empty slots; the hides
		// below run afterwards and override this. With 4 unlocks, entries 0 to 3 are shown, then
		// entry 0 and Default are hidden.
		for (int i=0; i<Buildings.Length; i++) {
			if(i >= UnlockItemNo)
				break;
			if(Buildings[i] == null)
				continue;
			Buildings [i].SetActive (true);
		}
		if (UnlockItemNo > 2)
			Buildings [0].SetActive (false);
		if (UnlockItemNo > 8)
			Buildings [3].SetActive (false);

	}
	
	public void AllResetUI(){
		// Needs an active object named Sky that carries a SkyController.
		SkyController skyController = GameObject.Find("Sky").GetComponent<SkyController>();
		skyController.SetWorld();
		Default.SetActive (true);
		Rival.SetActive (true);
		// Hides every building; a later UpdateUI call shows again those within the unlock count.
		for (int i=0; i<Buildings.Length; i++) {
			if(Buildings[i] == null)
				continue;
			Buildings [i].SetActive (false);
		}
	}

	public void UpdateUIwithFirstItem (int itemID)
	{
		// The smoke is not parented, so its localPosition is its world position, and it takes the
		// building's world coordinates.
		GameObject smoke = Instantiate (SmokePrefab);
		switch (itemID) {
		case 6:
		case 8:
			smoke.transform.localPosition = new Vector3 (Buildings[itemID].transform.position.x, 0, 0);
			break;
		// Items 9 and 12 use fixed positions and never read Buildings, so their entries may be
		// empty.
		case 9:
			smoke.transform.localPosition = new Vector3 (0, -3.45f, 0);
			break;
		case 10:
			smoke.transform.localPosition = new Vector3 (Buildings[itemID].transform.position.x, 2.3f, 0);
			break;
		case 12:
			smoke.transform.localPosition = new Vector3 (0, 0, 0);
			break;
		default :
			smoke.transform.localPosition = new Vector3 (Buildings [itemID].transform.position.x, Buildings [itemID].transform.position.y, 0);
			break;
		}

	
	}
	
	public void TapCount ()
	{
		// Capital is added first so PopIncome can show the amount it returns.
		ulong income = IncremeterManager.Instance.TapCapitalUp ();
		SoundManager.SeCoin ();
		Vector3 tp = Input.mousePosition;
		GameObject coin = Instantiate (CoinPrefab);
		// Z is dropped so the coin sits on the z = 0 plane.
		tp = Camera.main.ScreenToWorldPoint (tp);
		coin.transform.localPosition = new Vector3 (tp.x, tp.y, 0);
		
		PopIncome (income);
		// Spawns only if the biker cooldown has run out.
		CreateNewBiker ();
		RemoveHand ();
	}

	public void PopIncome (ulong tapIncome)
	{
		GameObject paramText = Instantiate (TapTextPrefab);
		paramText.transform.SetParent (this.Base.transform);
		paramText.transform.localScale = new Vector3 (1, 1, 1);
		paramText.transform.localPosition = new Vector3 (0, 420, 0);
		paramText.GetComponent<TapTextDeleter> ().SetText ("+" + tapIncome + "C");
	}

	public void ClickArchiveBtn(){
		AppManager.Instance.OpenArchieve ();
		SoundManager.SeDecide ();
	}

	public void ClickSettingBtn(){
		AppManager.Instance.OpenSetting ();
		SoundManager.SeDecide ();
	}

	void RemoveHand(){
		if (!isHand)
			return;
		GameObject hand = GameObject.Find ("Hand");
			// The Hand object is removed once capital reaches 18; if it cannot be found, isHand
			// stays true and the search repeats on later taps.
			if (IncremeterManager.Instance.capital >= 18) {
				if(hand != null){
						Destroy (hand);
						isHand = false;
				}
			}
	}

}
