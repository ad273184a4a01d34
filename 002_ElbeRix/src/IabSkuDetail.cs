/*
 * Parses one product-detail JSON object with MiniJSON and exposes its fields as read-only strings.
 * The price text is split into its digits and its remaining characters, and the title is cut at
 * its first space. Fields missing from the JSON stay null, and all of them do when decoding yields
 * no Hashtable.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;

public class IabSkuDetail{
	public IabSkuDetail(string json)
	{
		this.OriginalJson = json;
		Hashtable results = MiniJSON.JsonDecode(json) as Hashtable;
		if (results != null) {
			if (results ["productId"] != null)
				this.ProductID = results ["productId"].ToString ();
			if (results ["type"] != null)
				this.Type = results ["type"].ToString ();
			if (results ["price"] != null) {
				string str = results ["price"].ToString();
				this.FormattedPrice = str;
				// For "¥120", Price becomes "120" and CurrencySign "¥"; every non-digit character,
				// separators included, ends up in CurrencySign.
				this.Price = this.GetPriceStr(str);
				this.CurrencySign = this.GetCurrencySign(str);
			}
			if( results["title"] != null )
			{
				string[] strAry = results["title"].ToString().Split(' ');
				this.Title = strAry[0];
			}
			if (results ["description"] != null)
				this.Description = results ["description"].ToString ();
		}
	}

	public string OriginalJson{ get; private set; }

	public string ProductID{ get; private set; }

	public string Type{ get; private set; }
	public string Price{ get; private set; }
	public string CurrencySign{ get; private set; }

	public string Title{ get; private set; }
	public string Description{ get; private set; }
	public string FormattedPrice{ get; private set; }

	public override string ToString()
	{
		return "json=" + this.OriginalJson;
	}
	private string GetPriceStr( string currencyStr )
	{
		string priceStr = string.Empty;
		foreach( char ch in currencyStr ) {
			// Compares char code points, so only ASCII '0' to '9' are kept.
			if( 0 <= ch.CompareTo('0') && ch.CompareTo('9') <= 0 ) {
				priceStr += ch;
			}
		}
		return priceStr;
	}

	private string GetCurrencySign( string srcStr )
	{
		Regex re = new Regex("[0-9]+",RegexOptions.Singleline);
		return re.Replace(srcStr,string.Empty);
	}

};
