using System.IO;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// TextProcessing: the check a player's text passes before it is sent (name, comment, mail).
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class TextProcessingTests
	{
		[Fact]
		public void TextCheck_RefusesAnNgWordAndAnEmoji_AndTheDialogReportsTheFailure()
		{
			EngineTest.Reset();
			MasterData.Boot((ParamName.Tm_ngword_text, new[] { MasterData.Row<Tm_ngword_text_list>(("word", "badword")) }));
			int failed = 0;

			// Text that passes needs no callback.
			Assert.True(TextProcessing.TextCheck("Zombie Hunter"));
			// The list holds the word in lower case, so the match ignores case.
			Assert.False(TextProcessing.TextCheck("my BADWORD name", () => failed++));
			// An emoji outside the basic plane and a private-use character are refused as well.
			Assert.False(TextProcessing.TextCheck("hi \U0001F600", () => failed++));
			Assert.False(TextProcessing.TextCheck("pua \uE001", () => failed++));

			Dialog_SystemOk[] dialogs = Object.FindObjectsOfType<Dialog_SystemOk>();
			Assert.Equal(3, dialogs.Length);
			// Each refusal opens one dialog, and its callback runs only when OK is tapped.
			Assert.Equal(0, failed);
			foreach (Dialog_SystemOk dialog in dialogs)
			{
				dialog.DidTapOk();
			}
			Assert.Equal(3, failed);
		}

		[Fact]
		public void RemoveParentheses_CutsAtTheFullWidthBracketFirst()
		{
			Assert.Equal("Name", TextProcessing.RemoveParentheses("Name（rare）"));
			// Half-width brackets before a full-width one are kept. Without a full-width bracket
			// the cut falls at the half-width one.
			Assert.Equal("Nam(e)", TextProcessing.RemoveParentheses("Nam(e)（x）"));
			Assert.Equal("Card", TextProcessing.RemoveParentheses("Card(2)"));
			Assert.Equal("Plain", TextProcessing.RemoveParentheses("Plain"));
		}
	}
}
