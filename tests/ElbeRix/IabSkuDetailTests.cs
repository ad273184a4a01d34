/*
 * Tests IabSkuDetail's parsing of a store SKU JSON: FormattedPrice is split into the currency sign
 * and the digits, and Title loses its trailing bracketed part. JSON that is not an object fills
 * only OriginalJson and leaves the other fields null.
 */
using Xunit;

namespace Tests.ElbeRix
{
	public class IabSkuDetailTests
	{
		[Fact]
		public void SkuJsonGivesTheProductsDetails()
		{
			string json = "{\"productId\":\"gem_100\",\"type\":\"inapp\",\"price\":\"¥120\","
				+ "\"title\":\"Gems (Game)\",\"description\":\"100 gems\"}";

			var detail = new IabSkuDetail(json);

			Assert.Equal("gem_100", detail.ProductID);
			Assert.Equal("inapp", detail.Type);
			Assert.Equal("¥120", detail.FormattedPrice);
			Assert.Equal("120", detail.Price);
			Assert.Equal("¥", detail.CurrencySign);
			// "Gems (Game)" comes back as "Gems": the space and the bracketed suffix are cut.
			Assert.Equal("Gems", detail.Title);
			Assert.Equal("100 gems", detail.Description);
		}

		[Fact]
		public void JsonThatIsNotAnObjectLeavesOnlyOriginalJson()
		{
			var detail = new IabSkuDetail("[\"gem_100\"]");

			Assert.Equal("[\"gem_100\"]", detail.OriginalJson);
			Assert.Null(detail.ProductID);
			Assert.Null(detail.Price);
			Assert.Null(detail.Title);
		}
	}
}
