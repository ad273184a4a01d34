namespace ZALDENEX.Net
{
    /// <summary>
    /// Request for the "coin_get_coin_shop_list" call. It adds no fields beyond those of the base
    /// class.
    /// </summary>
    public class ReqApiCoinGetCoinShopList : ReqApiBase
    {
        public ReqApiCoinGetCoinShopList()
        { }

        public override string ApiName{get{return "coin_get_coin_shop_list";}}
        public override bool IsSync{get{return false;}}
    }
}
