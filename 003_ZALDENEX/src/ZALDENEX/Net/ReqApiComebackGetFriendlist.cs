/*
 * Declares a request with no fields of its own. It overrides only the constant API name
 * comeback_get_friendlist and a false IsSync, so validation, POST data and packing come from
 * ReqApiBase as inherited.
 */
namespace ZALDENEX.Net
{
	public class ReqApiComebackGetFriendlist : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiComebackGetFriendlist()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			// This is the only value that sets this request apart from the base.
			get { return "comeback_get_friendlist"; }
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// 同期/非同期区分を返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public bool IsSync
		{
			get { return false; }
		}

	}
}
