/*
 * Plays the splash sequence. After 2 seconds the first logo fades out as the second fades in.
 * After 2 more seconds each packaged sound file is copied into the temporary cache, and then
 * TitleScene loads. Tapping either logo jumps straight to the copy step. changeSceneFlg lets the
 * copy and scene change run once and turns any later timed or tapped call into a no-op.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;

/// <summary>
/// Splash画面パネル管理クラス。
/// </summary>
public class SplashPanelManager : UIPanelManager
{
	/// <summary>
	/// タイトル画面遷移フラグ
	/// </summary>
	private Boolean changeSceneFlg;
	
	[SerializeField]
	public UITexture CompanyLogo01;

	[SerializeField]
	public UITexture CompanyLogo02;

	#region Monobehaviour

	protected override void Awake ()
	{
	}
	
	void Start ()
	{
		//初期化
		this.CompanyLogo02.alpha = 0.0f;

		this.Invoke("TextureChange1",2);
	}
	
	void Update ()
	{

	}

	#endregion

	#region For UIPanelManager

	protected override void HandleButton (UIWidgetActionButton caller)
	{
		switch (caller.name) {
			case "Company_Logo_01":
			case "Company_Logo_02":
				this.TextureChange2();
				// TextureChange2 runs before the flag is set, so this press still starts the copy.
				// The flag then stops the pending timed calls from doing anything.
				changeSceneFlg = true;
				break;
		}
	}

	#endregion

	#region private method

	/// <summary>
	/// 切替テクスチャ1
	/// </summary>
	private void TextureChange1()
	{
		if (!changeSceneFlg) {
			this.ChangeTexture(this.CompanyLogo01, this.CompanyLogo02);
			this.Invoke("TextureChange2",2);
		}
	}
	/// <summary>
	/// 切替テクスチャ2
	/// </summary>
	private void TextureChange2()
	{
		if(!changeSceneFlg)
		{
			changeSceneFlg = true;
            List<SoundDefaultModel> pathList = new SoundDefault().GetSoundDefaultModel();
            StartCoroutine(CopyFileFromObb(pathList,
				() =>
				{
					Singleton<SceneManager>.Instance.ChangeScene("TitleScene", true, true);
				}));
		}
	}

    /// <summary>
    /// Copies one file at a time, waiting for each WWW load. A failed load is logged and skipped,
    /// and nextScene still runs after the loop. Each destination is the temporary cache path joined
    /// with SoundDataPath, and its folders are created first.
    /// </summary>
    private IEnumerator CopyFileFromObb(List<SoundDefaultModel> pathList, Action nextScene )
    {
        foreach( var dest in pathList ){
            string path = dest.SoundDataPath;

            string obbPath = "jar:file://" + Application.dataPath + "!/assets/" + dest.SoundObbPath;

            string outPath = Application.temporaryCachePath + Path.DirectorySeparatorChar + path;

            Debug.LogWarning( "OBB start copy to :" + outPath );
            WWW www = new WWW(obbPath);
            yield return www;
            if( www.error == null )
            {
                byte[] bytes = www.bytes;
                Directory.CreateDirectory(Path.GetDirectoryName(outPath));
                File.WriteAllBytes(outPath, bytes);
            }
            else
            {
                Debug.LogError("obbPath fail " + obbPath + ": " + www.error);
            }
        }
        if( nextScene != null ){
            nextScene();
        }
    }


    /// <summary>
    /// テクスチャアニメーション
    /// </summary>
    /// <param name="texture1">テクスチャ（表示）</param>
    /// <param name="texture2">テクスチャ（非表示）</param>
    private void ChangeTexture( UITexture texture1 , UITexture texture2 )
    {
        StartCoroutine( this.FadeTexture(texture1, 1f, 0f, 0.05f) );

        StartCoroutine( this.FadeTexture(texture2, 0f, 1f, 0.05f) );
    }

    /// <summary>
    /// Steps alpha by value once per frame until it passes end; at 0.05 a full fade takes about 20
    /// frames. The last step is not clamped to end.
    /// </summary>
    private IEnumerator FadeTexture(UITexture texture, float start, float end, float value)
    {
        float nowAlpha = start;

        if( start > end )
        {
            while(nowAlpha > end )
            {
                nowAlpha -= value;
                texture.alpha = nowAlpha;
                yield return 0;
            }
        }
        else
        {
            while( nowAlpha < end )
            {
                nowAlpha += value;
                texture.alpha = nowAlpha;
                yield return 0;
            }
        }
        Debug.LogLannorix("End Alpha :" + texture.name);
    }

    #endregion
}
