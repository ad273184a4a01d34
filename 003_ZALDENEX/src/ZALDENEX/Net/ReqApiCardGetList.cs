/*
 * Defines the card_get_list request, which adds no fields and inherits all validation and
 * serialization from ReqApiBase.
 */
namespace ZALDENEX.Net
{
    public class ReqApiCardGetList : ReqApiBase
    {
        public ReqApiCardGetList()
        { }

        public override string ApiName{get{return "card_get_list";}}
        public override bool IsSync{get{return false;}}
    }
}
