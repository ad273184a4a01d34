/*
 * Keeps character packs on the device in step with the server, with the same version check, list
 * download and counting steps as the other pack storages. BootLoad runs a coroutine that downloads
 * missing packs strictly one at a time. Each request sets m_isNowDownloading, the coroutine waits
 * on it frame by frame, and the write step or a network error clears it. m_bError stops the
 * coroutine after a write failure. When the loop ends, EndProc(true) saves the per-pack info and
 * reports success once, unless the run was already ended.
 */
using System;
using System.Collections;
using ElbeRix.Unity.Net;
using UnityEngine;
using File = ZALDENEX.IO.File;
using Directory = ZALDENEX.IO.Directory;

namespace ZALDENEX.Net
{
    /// <summary>
    /// キャラ端末ストレージ
    /// </summary>
    public class CharaPackLocalStorage : IDownloadingAssets
    {
        // アセットダウンロード用通信タグ名
        private static readonly string NET_TAG = "CharaPack";
        // バージョンタイプ
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_chara;
        // ファイルタイプ
        private static readonly FileType FILE_TYPE = FileType.asset;

        /// <summary>
        /// Pack list set by DownloadVersionList; the count and download steps read it.
        /// </summary>
        private CharaPackInfoList m_infoList;
        /// <summary>
        /// Saved per-pack info; a pack with an entry is treated as already on the device and
        /// skipped.
        /// </summary>
        private PackDataInfoDB<CharaPackDataInfo> m_dataInfoDB = new PackDataInfoDB<CharaPackDataInfo>(CharaPackLocalStorage.LocalPathOfInfo);
        private int m_downloadCount;
        /// <summary>
        /// Completion callback, whose argument is true on error; EndProc sets it to null after
        /// calling it.
        /// </summary>
        private System.Action<bool> m_didEnd;
        /// <summary>
        /// Set when writing a pack fails; the coroutine stops on it and late responses are dropped.
        /// </summary>
        private bool m_bError;
        /// <summary>
        /// True while one pack is being fetched or written; the coroutine does not start the next
        /// pack until it is false.
        /// </summary>
        private bool m_isNowDownloading;

        public bool IsNeedDownload { get; private set; }

        //--------------------------------------------------------------------------------------------------

        /// <summary>
        /// キャラ情報のローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>キャラ情報ローカルディレクトリパス</value>
        public static string LocalPathOfInfo
        {
            get
            {
                return ClientDefine.CharaDirectoryPath;
            }
        }

        /// <summary>
        /// キャラのローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>キャラローカルディレクトリパス</value>
        public static string LocalPathOfChara
        {
            get
            {
                // Pack contents go in a sibling directory named with a suffix on the info path, so
                // Clear deletes both.
                return ClientDefine.CharaDirectoryPath + "_1";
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
            // キャラ内の全ファイル削除
            if (Directory.Exists(LocalPathOfChara))
                Directory.Delete(LocalPathOfChara, true);

            // キャラ情報内の全ファイル削除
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
        public void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd)
        {
            // Clears info from an earlier run; CheckDownloadingNum reloads it from disk.
            m_dataInfoDB.Clear();

            // アセットバージョンリストダウンロード
            if (versionDB.Exists(this.ToString()))
            {
                // The cached list is used: no request is made and success is reported at once.
                m_infoList = new CharaPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(this.ToString()));
                didEnd(false);
            }
            else
            {
                // The list file is fetched under this storage's tag so Dispose and EndProc can
                // cancel it.
                MCNetManager.SharedInstance.StartConnectGet(CharaPackLocalStorage.NET_TAG, MCDownloadDataType.INFO.GetNetPriority()
                    , this.BaseURL + "0_v_v_0.dat", MCDownloadDataType.INFO.ToString(), (con) =>
                    {
                        // A network error reports failure and leaves m_infoList as it was.
                        if (con.IsError)
                        {
                            didEnd(true);
                            return;
                        }

                        // アセットバージョンリストをロード
                        m_infoList = new CharaPackInfoList();
                        try
                        {
                            m_infoList.LoadFrom(con.WWW.bytes, true);
                            // The parsed list is cached in the version DB so later starts skip the
                            // request until CheckVersion removes it.
                            versionDB.Add(this.ToString(), m_infoList.ToBinary());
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
                CharaPackDataInfo data = m_dataInfoDB.Get(item.ID);
                // No entry: the pack is counted and there is nothing to delete.
                if (data == null)
                {
                    ++num;
                    continue;
                }
                // A version mismatch removes the entry and deletes the old files so BootLoad
                // fetches the pack again; an equal version is skipped. Example: saved 1, listed 2,
                // so num grows by one.
                if (item.Version != data.Version)
                {
                    m_dataInfoDB.Remove(item.ID);
                }
                else
                {
                    continue;
                }
                data.DeletePackData(LocalPathOfInfo, LocalPathOfChara);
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
        public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
        {
            // Stored before the coroutine starts; the coroutine checks it before each pack to
            // notice a run ended by a network error.
            m_didEnd = didEnd;
            MCCoroutineObject.ExecCoroutine(DownloadPackData(progressData));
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

            if (!Directory.Exists(LocalPathOfChara))
                Directory.CreateDirectory(LocalPathOfChara);
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        /// <param name="progressData">プログレスバー情報</param>
        /// <returns>コルーチン</returns>
        private IEnumerator DownloadPackData(DownloadingProgessData progressData)
        {
            // Resets per-run state so a failure in an earlier run does not stop this one.
            this.m_bError = false;
            m_isNowDownloading = false;
            m_downloadCount = 0;

            foreach (var info in m_infoList.Items)
            {
                // A network error ran EndProc(false), which cleared the callback, so the coroutine
                // stops here.
                if (null == m_didEnd)
                    yield break;
                if (m_dataInfoDB.Get(info.ID) != null)
                    continue;
                // Starts one request; the callee sets m_isNowDownloading before sending.
                this.DownloadPackData(info, this.BaseURL, progressData);
                // The flag is cleared when the pack is written or when its download or write fails.
                while (m_isNowDownloading)
                    yield return null;
                // Ends the coroutine without calling EndProc, so m_didEnd stays set and nothing is
                // reported through it.
                if (this.m_bError)
                    yield break;
                // Waits one more frame before the next pack.
                yield return null;
            }
            // Reached when every missing pack has been written, or when the last pack's request
            // failed; in that case the callback is already null and EndProc returns at once.
            EndProc(true);
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        /// <param name="info">データ情報</param>
        /// <param name="baseURL">ベースURL</param>
        private void DownloadPackData(CharaPackInfo info, string baseURL, DownloadingProgessData progressData)
        {
            m_isNowDownloading = true;
            m_downloadCount++;
            MCNetManager.SharedInstance.StartConnectGet(CharaPackLocalStorage.NET_TAG, MCDownloadDataType.BINARY.GetNetPriority()
                , baseURL + info.ID.ToString() + ".dat", MCDownloadDataType.BINARY.ToString(), (con) =>
                {
                    // Clears the flag so the coroutine can resume, cancels the tag and ends the
                    // run as failed; the coroutine then finds the callback null and stops.
                    if (con.IsError)
                    {
                        m_isNowDownloading = false;
                        MCNetManager.StopForTag(NET_TAG);
                        EndProc(false);
                        return;
                    }
                    // After a write failure, a late response is dropped.
                    if (this.m_bError)
                        return;

                    // アセットバンドル書出し
                    this.DownloadPackData(con.WWW.bytes, progressData);
                });
        }

        /// <summary>
        /// アセットバンドルロード完了後の処理
        /// </summary>
        /// <param name="data">パックデータ</param>
        private void DownloadPackData(byte[] data, DownloadingProgessData progressData)
        {
            CharaPackData packData = new CharaPackData();
            try
            {
                // アセットバンドル書出し
                packData.LoadFrom(data);
                // Writes into both directories, then records the info, so an entry exists only for
                // a written pack.
                packData.WriteTo(CharaPackLocalStorage.LocalPathOfInfo, CharaPackLocalStorage.LocalPathOfChara);
                m_dataInfoDB.Add(packData);
            }
            catch (Exception e)
            {
                // Only the app error is set; the coroutine stops on m_bError.
                this.m_bError = true;
                m_isNowDownloading = false;
                // An exact IOException is reported as a storage shortage and any other exception
                // as a general exception.
                ZALDENEXApp.SharedInstance.SetError(e.GetType() == typeof(System.IO.IOException) ? ZALDENEXApp.ErrorStateType.LackOfLocalStorage : ZALDENEXApp.ErrorStateType.Exception);
                return;
            }
            // The reference is dropped and memory collected before the next pack starts.
            packData = null;
            Memory.GCCollect();

            progressData.AddDownloadEndNum(1);

            this.m_downloadCount--;
            // Cleared last, after progress is updated and the info recorded, so the coroutine
            // moves on only once this pack is fully handled.
            m_isNowDownloading = false;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="bSuccess">成功:true 失敗:false</param>
        private void EndProc(bool bSuccess)
        {
            // Returns when the run has already been reported, so a second call does nothing.
            if (null == m_didEnd)
                return;

            // 失敗
            if (!bSuccess)
                MCNetManager.StopForTag(NET_TAG);

            // パック情報保存
            try { m_dataInfoDB.WriteTo(); }
            catch (Exception e)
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
