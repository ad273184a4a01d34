/// <summary>
/// The yes/no dialog of the zombie select mode; the back key answers it with No.
/// </summary>
public class ZSDialogExtension : Dialog_SystemYesNo
{
}
