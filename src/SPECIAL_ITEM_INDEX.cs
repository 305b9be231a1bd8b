/// <summary>
/// Special (paid and debug) items. The values index the SPECIAL_ITEM arrays of ItemManager, and
/// 0 to 4 are also the product numbers of AppPurchaseManager.
/// </summary>
public enum SPECIAL_ITEM_INDEX
{
    OKAIDOKU = 0,
    STARTER_SET = OKAIDOKU,
    ADD_CAPITAL_ALL_ZERO = OKAIDOKU,
    BOOST_400 = 1,
    BOOST_2000 = 2,
    CAMERA = 3,
    KSK = 4,
    DEBUG_RESET_CAPITAL = 5,
    DEBUG_RESET_SPECIAL = 6,
    DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION = 7,
}
