/// <summary>
/// Static helpers for player-entered text. RemoveParentheses cuts a string at its first full-width
/// or ASCII opening parenthesis, IsFindPUA looks for private-use characters or listed UTF-8 byte
/// pairs, and TextCheck runs an NG-word check and then IsFindPUA, opening a system dialog on the
/// first failure.
/// </summary>
public class TextProcessing
{
    static string PatternPUA = "[\\uE000-\\uF8FF]"; //PUA検出2byte文字用正規表現
    static string[] PUA_Head16 = { "F09F", "E298", "E29D", "E29C" };//PUA検出4byte文字用先頭、文字 16進数文字列  問い合わせ絵文字//サポート絵文字//RC絵文字//IOS絵文字ボタン
    /// <summary>
    /// （以降を削る
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static string RemoveParentheses(string source)
    {
        // The full-width parenthesis is searched first, so "A(b)C（d）" becomes "A(b)C". Because
        // removeNum is Length - c, Substring keeps exactly the c characters before the match. A
        // null source throws.
        int c = source.IndexOf("（");
        if (c != -1)
        {
            int removeNum = source.Length - c;
            source = source.Substring(0, source.Length - removeNum);
            return source;
        }
        c = source.IndexOf("(");
        if (c != -1)
        {
            int removeNum = source.Length - c;
            source = source.Substring(0, source.Length - removeNum);
            return source;
        }
        return source;
    }
    /// <summary>
    /// 絵文字はいってたらtrue
    /// </summary>
    public static bool IsFindPUA(string source)
    {
        // Null or empty input counts as having no emoji.
        if(string.IsNullOrEmpty(source))
        {
            return false;
        }

        byte[] fByte = System.Text.Encoding.UTF8.GetBytes(source);
        string head2digit = string.Empty;

        //1文字がunicode的に1文字の文字列であった場合
        if (System.Text.RegularExpressions.Regex.IsMatch(source, PatternPUA))
        {
            //絵文字発見
            return true;
        }
        else
        {   
            //1文字がunicode的に複数文字出ないと表現できない文字だった場合、
            //utf8デコードした先頭16進数2桁とその次の16進数2桁を比べる
            for (int i = 0; i < (fByte.Length - 1); i++)
            {
                // Every adjacent pair of bytes is checked, including pairs that overlap character
                // boundaries. For example, bytes 0x0A and 0xFF become "0AFF", which is compared
                // with each entry of PUA_Head16. A one-byte string skips the loop.
                head2digit = fByte[i].ToString("x2") + fByte[i + 1].ToString("x2");
                head2digit = head2digit.ToUpper();
                foreach (string pua16bit in PUA_Head16)
                {
                    if( string.Compare(pua16bit, head2digit) == 0)
                    {
                        //絵文字発見
                        return true;
                    }
                }
            }
        }
        //絵文字なし
        return false;
    }

    public static bool TextCheck(string source, System.Action DidFailed = null)
    {
        //ダメな語句が見つかったら
        if (ZALDENEX.Net.ZALDENEXParams.isNGWord(source))
        {
            // The dialog opens and false is returned immediately. DidFailed runs only after OK is
            // pressed and the dialog has been disposed. NG words are checked first, so at most one
            // dialog opens.
            Dialog_SystemOk ngWnd = Dialog_SystemOk.Open("SYSTEMPOP_TITLE_SYSTEM_01", true, true, true);
            ngWnd.DidOk += () =>
            {
                ngWnd.Dispose();
                if (DidFailed != null) DidFailed();
            };
            return false;
        }
        //PUA（絵文字）が見つかったら
        if (IsFindPUA(source))
        {

            Dialog_SystemOk foudWnd = Dialog_SystemOk.Open("SYSTEMPOP_TITLE_SYSTEM_02", true, true, true);
            foudWnd.DidOk += () =>
            {
                foudWnd.Dispose();
                if (DidFailed != null) DidFailed();
            };
            return false;
        }

        return true;
    }
}
