/*
 * Spawns one of three treasure-box prefabs picked by grade and places it under a given parent.
 * Every frame it keeps the box over the screen projection of a fixed 3D point, and it plays a
 * second sound once a set delay has passed. When OnTweenEnd runs, it reports the grade through the
 * stored callback and destroys the object. Open is the only entry point, since Init is private.
 */
using System;
using UnityEngine;

/// <summary>
/// 結果画面の宝箱のアニメーションコントローラー
/// </summary>
public class UIMHTresure : MonoBehaviour
{
	[SerializeField]
	float _SETiming = 0.8f;

  private Action<UIMHRewardModel.boxGrade> _doneJingle;
  private UIMHRewardModel.boxGrade _grade;
  private Vector3 _3Dposition;
  private Camera _Camera3D;
  private float _startTime;
  private bool _SEPlayed;

  /// <summary>
  /// プログラム初期化
  /// </summary>
  public static UIMHTresure Open(Camera Camera3D, Transform Parent, Transform viewTransForm, UIMHRewardModel.boxGrade Grade, Action<UIMHRewardModel.boxGrade> DoneJingle)
  {
    //Prefab配置
    GameObject ObjPrefab = null;
    //宝箱は３種類
    string prefabName = null;
    // Any grade other than high or middle, including values not listed here, falls through to the
    // bronze prefab.
    switch (Grade)
    {
      case UIMHRewardModel.boxGrade.eBoxHigh:
        prefabName = "Direction_Treasure_Gold";
        break;
      case UIMHRewardModel.boxGrade.eBoxMiddle:
        prefabName = "Direction_Treasure_Silver";
        break;
      case UIMHRewardModel.boxGrade.eBoxLow:
      default:
        prefabName = "Direction_Treasure_Bronze";
        break;
    }

    ObjPrefab = UnityEngine.Object.Instantiate(
		  MCSceneAssets.Load("MultiHunt/Hunt/Tresure/" + prefabName)) as GameObject;
    // The controller can sit on a child of the instantiated root, so Init reparents and rescales
    // the object that carries this component.
    UIMHTresure Result = ObjPrefab.GetComponentInChildren<UIMHTresure>();
    Result.Init(Camera3D, Parent, viewTransForm, Grade, DoneJingle);

    //戻り値
    return Result;
  }
  private void Init(Camera Camera3D, Transform parent, Transform viewTransForm, UIMHRewardModel.boxGrade Grade, Action<UIMHRewardModel.boxGrade> doneJingle)
  {
    _Camera3D = Camera3D;
    _doneJingle = doneJingle;
    _grade = Grade;
    transform.parent = parent;
    transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

    // The world position is copied once, so later movement of viewTransForm is not followed.
    this._3Dposition = viewTransForm.position;

    //演出前SEスタート
    SoundMng.Inst.SE.Play(SoundDefine.SE.SND5001);
    _startTime = Time.time;
  }
  private void Update()
  {
    Vector3 Pos3D = _Camera3D.WorldToScreenPoint(this._3Dposition);
    // Converts the offset from the screen centre into a 960-wide layout. For example, with
    // Screen.width 1920 and Pos3D.x 1440, this gives (1440 - 960) * 0.5 = 240.
    float nScreen2DX = (Pos3D.x - Screen.width * 0.5f) * (960.0f / Screen.width);
    float nScreen2DY = (Pos3D.y - Screen.height * 0.5f) * (640.0f / Screen.height);
    // Z keeps the projected depth from WorldToScreenPoint and is not scaled like x and y.
    this.transform.localPosition = new Vector3(nScreen2DX, nScreen2DY, Pos3D.z);

    //SE演出タイミング
    if (_SEPlayed == false)
    {
      // Fires only once because of _SEPlayed. With the default 0.8, the sound plays on the first
      // frame more than 0.8 s after Init.
      if (Time.time - _startTime > _SETiming)
      {
        SoundMng.Inst.SE.Play(SoundDefine.SE.SND5002);
        _SEPlayed = true;
      }
    }
  }
  private void OnTweenEnd()
  {
    //演出ジングル終了
    if (_doneJingle != null)
      _doneJingle(_grade);
    // Destroying the object triggers OnDestroy, which drops the callback so it cannot be invoked
    // again.
    Destroy(gameObject);
  }

  private void OnDestroy()
  {
    _doneJingle = null;
  }
}
