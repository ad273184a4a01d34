/*
 * Loads card atlases through the app's card asset loader and puts them on UISprites: either the
 * child named Background or a sprite passed in by the caller. Every load goes through Load, which
 * cuts the path down to its last '/' segment. Each load then ends in SetAtlas, which counts the
 * load with GraphicsMng and skips the sprite update if this component was destroyed while the
 * asynchronous load was pending. For body images, the ref-sprite LoadToSetAtlas first requests the
 * small atlas and tags that request, so a late small result does not replace a body atlas that is
 * already shown.
 */
using UnityEngine;
using System;

/// <summary>
/// カード画像の読み込みと表示
/// </summary>
public class EditCardTex : MonoBehaviour
{
    /// <summary>
    /// カードの読み込み成功時イベント変数
    /// </summary>
    public Action DidLoadCard;

    /// <summary>
    /// 背景に指定するスプライト変数
    /// </summary>
    UISprite m_backgroundSprite;

    /// <summary>
    /// カードのスプライト
    /// </summary>
    public UISprite CardSprite
    {
        get
        {
            // The lookup is lazy, covering the case where Awake has not run yet or the child was
            // missing. The result stays null if there is still no Background child.
            if (m_backgroundSprite == null)
            {
                setObjectPointer();
            }
            return m_backgroundSprite;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        setObjectPointer();
    }

    /// <summary>
    /// 使用するものの格納
    /// </summary>
    public void setObjectPointer()
    {
        Transform tfBackground = gameObject.transform.FindChild("Background");
        // Without a Background child, the field keeps its previous value.
        if(tfBackground != null)
        {
            m_backgroundSprite = tfBackground.GetComponent<UISprite>();
        }
    }

    #region LoadProcExpantion
    /// <summary>
    /// ファイルパスからファイル名を抜き取る
    /// </summary>
    /// <param name="type"></param>
    /// <param name="path"></param>
    /// <param name="didLoad"></param>
    void Load(CardResourceDefine.ESpriteType type, string path, Action<UIAtlas> didLoad)
    {
        string[] pathParse = path.Split('/');
        // Example: "a/b/c" gives "c"; a path with no '/' is used whole.
        string filename = pathParse[pathParse.Length - 1];
        ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(type, filename, (UIAtlas atlas) => { didLoad(atlas); });
    }

    /// <summary>
    /// 背景用にアトラスとスプライトをセットする
    /// </summary>
    /// <param name="type"></param>
    /// <param name="strPath"></param>
    public void LoadToSetAtlas(CardResourceDefine.ESpriteType type, string strPath)
    {
        Load(type, strPath, (UIAtlas atlas) => SetAtlasToBackground(atlas));
    }

    /// <summary>
    /// 単に描画だけのやつ
    /// </summary>
    /// <param name="type"></param>
    /// <param name="strPath"></param>
    /// <param name="sprite"></param>
    public void LoadToSetAtlas_Direct(CardResourceDefine.ESpriteType type, string strPath, ref UISprite sprite, string sliceName, string finalAtrasName = null)
    {
        // Lambdas cannot capture a ref parameter, so the sprite reference is copied into a local
        // that the callback uses.
        UISprite tmpSliced = sprite;
        Load(type, strPath, (UIAtlas atlas) => 
            {
                //タイミング的にロードして戻ってくるときにこのオブジェクトが破棄されていることがあるので
                //破棄されていると安全とは言えない行為を防ぐためこのifを使用する
                if (this == null)
                {
                    return;
                }
                // This callback does not raise DidLoadCard, unlike the other ref-sprite overload.
                SetAtlas(atlas, tmpSliced, sliceName);
            }
        );
    }


    /// <summary>
    /// 顔と下のすべて使用するやつ
    /// </summary>
    /// <param name="type"></param>
    /// <param name="strPath"></param>
    /// <param name="sprite"></param>
    public void LoadToSetAtlas(CardResourceDefine.ESpriteType type, string strPath, ref UISprite sprite, string sliceName, string finalAtrasName = null)
    {
        //ロードするアトラス名を切り出し
        string[] atlasName = strPath.Split('/');

        //大きいスプライトなら先に小サイズカードを呼び出す
        if (type == CardResourceDefine.ESpriteType.eBody)
        {
            //アトラス名が等しいのならば終了
            if (sprite.atlas != null && sprite.atlas.name.CompareTo(atlasName[atlasName.Length - 1]) == 0)
            {
                // The sprite already shows this atlas, so neither the small load nor the body load
                // is requested again.
                return;
            }
            //小サイズカードを呼び出す
            LoadToSetAtlas(CardResourceDefine.ESpriteType.eSmall, strPath, ref sprite, sliceName, atlasName[atlasName.Length - 1]);
        }

        //spriteと切りだしを決定
        UISprite tmpSliced = sprite;

        //リソースをリクエスト
        Load(type, strPath, (UIAtlas atlas) =>
            {
                //タイミング的にロードして戻ってくるときにこのオブジェクトが破棄されていることがあるので
                //破棄されていると安全とは言えない行為を防ぐためこのifを使用する
                if (this == null)
                {
                    return;
                }
                //読み込みが完了してからのセットになる関係上すでに違うものに表示しなおしている可能性が十分に考えられるのでチェック
                if (finalAtrasName != null && tmpSliced.atlas != null && tmpSliced.atlas.name.CompareTo(finalAtrasName) == 0)
                {
                    // finalAtrasName is set only on the small request made from the eBody branch.
                    // If the body atlas, named like the path's last segment, has already reached
                    // the sprite, the small atlas is dropped. With finalAtrasName null, this check
                    // never returns early.
                    return;
                }
                //アトラスの設定
                SetAtlas(atlas, tmpSliced, sliceName);
                // For an eBody request, DidLoadCard can fire once for the small load and once for
                // the body load.
                if (DidLoadCard != null)
                {
                    DidLoadCard();
                }
            }
        );
    }

    /// <summary>
    /// 呼出する範囲がぴったり合うならこちら
    /// </summary>
    /// <param name="type"></param>
    /// <param name="strPath"></param>
    /// <param name="sprite"></param>
    public void LoadToSetAtlas(CardResourceDefine.ESpriteType type, string strPath, ref UISprite sprite, Action didLoad)
    {
        //spriteと切りだしを決定
        UISprite tmpSliced = sprite;

        //リソースをリクエスト
        Load(type, strPath, (UIAtlas atlas) =>
        {
            //アトラスの設定
            SetAtlas(atlas, tmpSliced);

            // SetAtlas returns early if this component is destroyed, but didLoad is still invoked
            // afterwards.
            didLoad();
        }
        );
    }
    #endregion

    #region 表示関係
    /// <summary>
    /// 背景のSpriteにAtlasをセットする処理
    /// </summary>
    /// <param name="atlas"></param>
    public void SetAtlasToBackground(UIAtlas atlas)
    {
        //タイミング的にロードして戻ってくるときにこのオブジェクトが破棄されていることがあるので
        //破棄されていると安全とは言えない行為を防ぐためこのifを使用する
        if (this == null)
        {
            // Unity's overloaded == reports a destroyed component as null.
            return;
        }

        if (m_backgroundSprite != null)
        {
            SetAtlas(atlas, m_backgroundSprite);
        }
    }

    /// <summary>
    /// 特定のスプライトにアトラスをセットする
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="sprite"></param>
    /// <param name="sliceName"></param>
    public void SetAtlas(UIAtlas atlas, UISprite sprite, string sliceName = "")
    {
        // The counter is incremented before the destroyed and null checks, so every completed load
        // is counted even when nothing is set.
        GraphicsMng.Inst.IncrementLoadedCounter();

        //シーン遷移して破棄されたら措置をしない
        if (this == null)
        {
            return;
        }

        //特定のオブジェクトのスプライトへセットする
        if (sprite == null)
        {
            return;
        }

        // A null atlas disables the sprite rather than leaving it drawn.
        sprite.enabled = (atlas != null);
        sprite.atlas = atlas;
        // An empty sliceName, which is the default, keeps the sprite's current spriteName.
        if (sliceName != string.Empty)
        {
            sprite.spriteName = sliceName;
        }
    }


    /// <summary>
    /// 背景を参照先スプライトに切り替える
    /// </summary>
    /// <param name="spriteName"></param>
    public void SetSpriteTargetToBackground(string spriteName)
    {
        if (m_backgroundSprite != null)
        {
            // The field itself is passed by ref, but SetSpriteTarget only changes spriteName,
            // never the reference.
            SetSpriteTarget(ref m_backgroundSprite, spriteName);
        }
    }

    /// <summary>
    /// spriteの切替
    /// </summary>
    /// <param name="sprite"></param>
    /// <param name="spriteName"></param>
    public void SetSpriteTarget(ref UISprite sprite, string spriteName)
    {
        if (sprite == null)
        {
            return;
        }
        sprite.spriteName = spriteName;
    }
    #endregion
}
