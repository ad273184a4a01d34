/*
 * Names the coin_bonus_event request and otherwise uses ReqApiBase unchanged, adding no fields of
 * its own.
 */
namespace ZALDENEX.Net
{
    public class ReqApiCoinBonusEvent : ReqApiBase
    {
        public ReqApiCoinBonusEvent()
        { }

        public override string ApiName{get{return "coin_bonus_event";}}
        public override bool IsSync{get{return false;}}
    }
}
