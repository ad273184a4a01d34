/*
 * Info window for a selected square: Init hides and anchors it, SetLabelText fills its text and
 * ShowWindow toggles it.
 */
using UnityEngine;

public class MultiMapUISquareInfoWindow : MonoBehaviour 
{
    [SerializeField]
    private UILabel _LabelInfo = null;

    [SerializeField]
    private GameObject _Position = null;

    public void Init()
    {
        ShowWindow(false);
        // Offsets from the screen center toward the lower left; on a 1920 by 1080 screen this
        // gives (-980, -490).
        _Position.transform.localPosition = new Vector2(-Screen.width / 2.0f-20.0f, -Screen.height/2.0f+50.0f);
    }

    public void Dispose()
    {
        _LabelInfo = null;
        _Position = null;
    }

    public void ShowWindow(bool isShow)
    {
        _Position.SetActive(isShow);
    }

    public void SetPosition(Vector2 vecPos)
    {

    }

    public void SetLabelText(string infoText)
    {
        _LabelInfo.text = infoText;
    }
}
