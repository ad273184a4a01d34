/*
 * Keeps character icon packs on the device in step with the server. CheckVersion prepares the
 * directories and drops the cached pack list on a version change. DownloadVersionList loads the
 * list from cache or server, and CheckDownloadingNum counts missing or outdated packs and deletes
 * the outdated ones. BootLoad starts one request for each missing pack at once, and each response
 * is parsed and written inside its network callback. m_downloadCount counts the open requests, and
 * EndProc saves the per-pack info and reports once through m_didEnd.
 */
using System;
using ElbeRix.Unity.Net;
using UnityEngine;
using File = ZALDENEX.IO.File;
using Directory = ZALDENEX.IO.Directory;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャラアイコン端末ストレージ
    /// </summary>
    public class CharaIconPackLocalStorage : IDownloadingAssets
    {
        // アセットダウンロード用通信タグ名
        private static readonly string NET_TAG = "CharaIconPack";
        // バージョンタイプ
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_charaicon;
        // ファイルタイプ
        private static readonly FileType FILE_TYPE = FileType.asset;

        /// <summary>
        /// Pack list set by DownloadVersionList; the count and download steps read it.
        /// </summary>
        private CharaIconPackInfoList m_infoList;
        /// <summary>
        /// Saved per-pack info; a pack with an entry is treated as already on the device.
        /// </summary>
        private PackDataInfoDB<CharaIconPackDataInfo> m_dataInfoDB = new PackDataInfoDB<CharaIconPackDataInfo>(CharaIconPackLocalStorage.LocalPathOfInfo);
        /// <summary>
        /// Requests not yet written; reaching zero ends the run with success.
        /// </summary>
        private int m_downloadCount;
        /// <summary>
        /// Completion callback, whose argument is true on error; EndProc sets it to null after
        /// calling it.
        /// </summary>
        private System.Action<bool> m_didEnd;

        public bool IsNeedDownload { get; private set; }

        //--------------------------------------------------------------------------------------------------

        /// <summary>
        /// キャラアイコン情報のローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>キャラアイコン情報ローカルディレクトリパス</value>
        public static string LocalPathOfInfo
        {
            get
            {
                return ClientDefine.CharaIconDirectoryPath;
            }
        }

        /// <summary>
        /// キャラアイコンのローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>キャラアイコンローカルディレクトリパス</value>
        public static string LocalPathOfCharaIcon
        {
            get
            {
                // Pack contents go in a sibling directory named with a suffix on the info path, so
                // Clear deletes both.
                return ClientDefine.CharaIconDirectoryPath + "_1";
            }
        }

        /// <summary>
        /// リソース破棄
        /// </summary>
        public static void Dispose()
        {
            // 通信中断
            MCNetManager.StopForTag(NET_TAG);
        }

        /// <summary>
        /// ローカルファイルを削除する
        /// </summary>
        public static void Clear()
        {
            // キャラアイコン内の全ファイル削除
            if (Directory.Exists(LocalPathOfCharaIcon))
                Directory.Delete(LocalPathOfCharaIcon, true);

            // キャラアイコン情報内の全ファイル削除
            if (Directory.Exists(LocalPathOfInfo))
                Directory.Delete(LocalPathOfInfo, true);
        }

        /// <summary>
        /// バージョンをチェックする
        /// </summary>
        /// <param name="versionDB">バージョンリスト</param>
        public void CheckVersion(PackDataVersionListDB versionDB)
        {
            // ローカルディレクトリチェック
            CheckLocalDirectory();
            // バージョンアップ確認
            if (!ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE))
                return;
            // バージョンチェック
            versionDB.Remove(this.ToString());
        }

        /// <summary>
        /// バージョンリストのダウンロードを行う
        /// </summary>
        /// <param name="versionDB">バージョンリスト</param>
        /// <param name="didEnd">処理終了Action</param>
        public void DownloadVersionList(PackDataVersionListDB versionDB, System.Action<bool> didEnd)
        {
            // Clears info from an earlier run; CheckDownloadingNum reloads it from disk.
            m_dataInfoDB.Clear();

            // アセットバージョンリストダウンロード
            if (versionDB.Exists(this.ToString()))
            {
                // The cached list is used: no request is made and success is reported at once.
                m_infoList = new CharaIconPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(this.ToString()));
                didEnd(false);
            }
            else
            {
                // The list file is fetched under this storage's tag so Dispose and EndProc can
                // cancel it.
                MCNetManager.SharedInstance.StartConnectGet(CharaIconPackLocalStorage.NET_TAG, MCDownloadDataType.INFO.GetNetPriority()
                    , this.BaseURL + "0_v_v_0.dat", MCDownloadDataType.INFO.ToString(), (con) =>
                    {
                        // A network error reports failure and leaves m_infoList as it was.
                        if (con.IsError)
                        {
                            didEnd(true);
                            return;
                        }

                        // アセットバージョンリストをロード
                        m_infoList = new CharaIconPackInfoList();
                        try
                        {
                            m_infoList.LoadFrom(con.WWW.bytes, true);
                            // The parsed list is cached in the version DB so later starts skip the
                            // request until CheckVersion removes it.
                            versionDB.Add((this).ToString(), m_infoList.ToBinary());
                        }
                        catch (Exception e)
                        {
                            // An exact IOException is reported as a storage shortage through the
                            // app error without calling didEnd; other exceptions report failure.
                            if (e.GetType() == typeof(System.IO.IOException))
                            {
                                // ローカルストレージ容量不足エラー
                                ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                            }
                            else
                            {
                                didEnd(true);
                            }
                            return;
                        }
                        didEnd(false);
                    });
            }
        }

        /// <summary>
        /// ダウンロードアセット数をチェック
        /// </summary>
        /// <param name="progressData">プログレスバー情報</param>
        public void CheckDownloadingNum(DownloadingProgessData progressData)
        {
            IsNeedDownload = false;

            // Saved info must be loaded before the comparison because DownloadVersionList cleared
            // it.
            m_dataInfoDB.ReadFrom();
            int num = 0;
            foreach (var item in m_infoList.Items)
            {
                CharaIconPackDataInfo data = m_dataInfoDB.Get(item.ID);
                // No entry: the pack is counted and there is nothing to delete.
                if (data == null)
                {
                    ++num;
                    continue;
                }
                // A version mismatch removes the entry and deletes the old files so BootLoad
                // fetches the pack again; an equal version is skipped. Example: saved 5, listed 6,
                // so num grows by one.
                if (item.Version != data.Version)
                {
                    m_dataInfoDB.Remove(item.ID);
                }
                else
                {
                    continue;
                }
                data.DeletePackData(LocalPathOfInfo, LocalPathOfCharaIcon);
                ++num;
            }
            
            // Adds this storage's count to the progress total.
            progressData.AddNeedDownlaodNum(num);
            IsNeedDownload = (0 < num);
        }
        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        /// <param name="progressData">プログレスバー情報</param>
        /// <param name="didEnd">処理終了Action</param>
        public void BootLoad(DownloadingProgessData progressData, System.Action<bool> didEnd)
        {
            // Stored before any request starts, so the loop and EndProc can tell a live run from
            // an ended one.
            m_didEnd = didEnd;
            DownloadPackData(progressData);
        }

        //--------------------------------------------------------------------------------------------------

        /// <summary>
        /// 取得アクセスベースURLを取得する
        /// </summary>
        /// <value>アクセスベースURL</value>
        private string BaseURL
        {
            get
            {
                // Base URL for this version type and asset file type; pack file names are appended
                // to it.
                return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VERTION_TYPE, FILE_TYPE);
            }
        }

        /// <summary>
        /// ローカルファイルチェック
        /// </summary>
        private static void CheckLocalDirectory()
        {
            // Both directories are created if missing, so later writes and deletions find them.
            if (!Directory.Exists(LocalPathOfInfo))
                Directory.CreateDirectory(LocalPathOfInfo);

            if (!Directory.Exists(LocalPathOfCharaIcon))
                Directory.CreateDirectory(LocalPathOfCharaIcon);
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        private void DownloadPackData(DownloadingProgessData progressData)
        {
            // Reset per run; each request started below adds one.
            m_downloadCount = 0;
            foreach (var info in m_infoList.Items)
            {
                // Stops starting requests once EndProc has run and cleared the callback.
                if (this.m_didEnd == null)
                    return;
                if (m_dataInfoDB.Get(info.ID) != null)
                    continue;
                // Requests are sent one after another without waiting; their callbacks complete in
                // whatever order responses arrive.
                this.DownloadPackData(info, this.BaseURL, progressData);
            }
            // No request started: EndProc(true) saves the info and reports success.
            if (m_downloadCount <= 0)
            {
                EndProc(true);
            }
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        /// <param name="info">データ情報</param>
        /// <param name="baseURL">ベースURL</param>
        private void DownloadPackData(CharaIconPackInfo info, string baseURL, DownloadingProgessData progressData)
        {
            // Counted before the request is sent.
            ++m_downloadCount;
            MCNetManager.SharedInstance.StartConnectGet(CharaIconPackLocalStorage.NET_TAG, MCDownloadDataType.BINARY.GetNetPriority()
                , baseURL + info.ID.ToString() + ".dat", MCDownloadDataType.BINARY.ToString(), (con) =>
                {
                    // A network error cancels every request under the tag and ends the run as
                    // failed.
                    if (con.IsError)
                    {
                        MCNetManager.StopForTag(NET_TAG);
                        EndProc(false);
                        return;
                    }

                    // アセットバンドル書出し
                    CharaIconPackData packData = new CharaIconPackData();
                    // Parses, writes into both directories, then records the info inside the
                    // network callback, so an entry exists only for a written pack.
                    try
                    {
                        packData.LoadFrom(con.WWW.bytes);
                        packData.WriteTo(LocalPathOfInfo, LocalPathOfCharaIcon);
                        m_dataInfoDB.Add(packData);
                    }
                    catch (Exception e)
                    {
                        // On an exact IOException only the app error is set and the run is not
                        // ended; any other exception ends it as failed, which also cancels the
                        // remaining requests.
                        if (e.GetType() == typeof(System.IO.IOException))
                        {
                            ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                        }
                        else
                        {
                            EndProc(false);
                        }
                        return;
                    }
                    // Clears the bundle list and collects so this pack's memory can be freed
                    // before the next response.
                    packData.ABundleList.Clear();
                    packData = null;
                    Memory.GCCollect();

                    progressData.AddDownloadEndNum(1);

                    // When the last open request has been written, the run ends with success; for
                    // example, 3 started reach 0 on the third write.
                    if (--m_downloadCount <= 0)
                        EndProc(true);
                });
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="bSuccess">成功:true 失敗:false</param>
        private void EndProc(bool bSuccess)
        {
            // Returns when the run has already been reported, so a later error or success does
            // nothing.
            if (null == m_didEnd)
                return;

            // 失敗
            if (!bSuccess)
                MCNetManager.StopForTag(NET_TAG);

            // パック情報保存
            try { m_dataInfoDB.WriteTo(); }
            catch (System.Exception e)
            {
                // If saving fails with an exact IOException, only the app error is set and the
                // callback is kept; other exceptions turn the result into a failure.
                if (e.GetType() == typeof(System.IO.IOException))
                {
                    // ローカルストレージ容量不足エラー
                    ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                    return;
                }
                else
                {
                    bSuccess = false;
                }
            }

            // Frees the info, reports !bSuccess (true on error), then clears the callback.
            m_dataInfoDB.Clear();
            m_didEnd(!bSuccess);
            this.m_didEnd = null;
        }
    }
}
