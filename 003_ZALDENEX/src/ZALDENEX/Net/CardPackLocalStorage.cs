/*
 * Keeps card packs on the device in step with the server, with the same order of calls as the
 * other pack storages: CheckVersion, DownloadVersionList, CheckDownloadingNum, then BootLoad.
 * BootLoad starts one request for each missing pack in a single loop and lets the network
 * callbacks finish the run. m_downloadCount tracks requests not yet written, m_bError makes later
 * responses be dropped after a write failure, and EndProc saves the per-pack info and calls
 * m_didEnd once.
 */
using System;
using ElbeRix.Unity.Net;
using UnityEngine;
using File = ZALDENEX.IO.File;
using Directory = ZALDENEX.IO.Directory;

namespace ZALDENEX.Net
{
    /// <summary>
    /// カード端末ストレージ
    /// </summary>
    public class CardPackLocalStorage : IDownloadingAssets
    {
        // アセットダウンロード用通信タグ名
        private static readonly string NET_TAG = "CardPack";
        // バージョンタイプ
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_card;
        // ファイルタイプ
        private static readonly FileType FILE_TYPE = FileType.asset;

        /// <summary>
        /// Pack list from DownloadVersionList; CheckDownloadingNum and BootLoad need it set first.
        /// </summary>
        private CardPackInfoList m_infoList;
        /// <summary>
        /// Saved per-pack info; a pack with an entry is treated as on the device and is not
        /// requested.
        /// </summary>
        private PackDataInfoDB<CardPackDataInfo> m_dataInfoDB = new PackDataInfoDB<CardPackDataInfo>(CardPackLocalStorage.LocalPathOfInfo);
        /// <summary>
        /// Requests started and not yet written: each request adds one and each written pack takes
        /// one off.
        /// </summary>
        private int m_downloadCount;
        /// <summary>
        /// Completion callback, whose argument is true on error; EndProc sets it to null after
        /// calling it.
        /// </summary>
        private Action<bool> m_didEnd;
        /// <summary>
        /// Set when writing a pack fails; responses that arrive afterwards are dropped without
        /// writing.
        /// </summary>
        private bool m_bError;

        public bool IsNeedDownload { get; private set; }

        //--------------------------------------------------------------------------------------------------

        /// <summary>
        /// カード情報のローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>カード情報ローカルディレクトリパス</value>
        public static string LocalPathOfInfo
        {
            get
            {
                return ClientDefine.CardDirectoryPath;
            }
        }

        /// <summary>
        /// カードのローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>カードローカルディレクトリパス</value>
        public static string LocalPathOfCard
        {
            get
            {
                // Pack contents go in a subdirectory of the info directory, so deleting
                // LocalPathOfInfo also removes them.
                return ClientDefine.CardDirectoryPath + "/_2";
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
            // カード内の全ファイル削除
            if (Directory.Exists(LocalPathOfCard))
                Directory.Delete(LocalPathOfCard, true);

            // カード情報内の全ファイル削除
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
                // The list cached in the version DB is used: no request is made and success is
                // reported at once.
                m_infoList = new CardPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(this.ToString()));
                didEnd(false);
            }
            else
            {
                // The list file is fetched under this tag so Dispose and EndProc can cancel it.
                MCNetManager.SharedInstance.StartConnectGet(CardPackLocalStorage.NET_TAG, MCDownloadDataType.INFO.GetNetPriority()
                    , this.BaseURL + "0_v_v_0.dat", MCDownloadDataType.INFO.ToString(), (con) =>
                    {
                        if (con.IsError)
                        {
                            didEnd(true);
                            return;
                        }

                        // アセットバージョンリストをロード
                        m_infoList = new CardPackInfoList();
                        try
                        {
                            m_infoList.LoadFrom(con.WWW.bytes, true);
                            // Stores the downloaded list in binary form in the version DB, so a
                            // later start skips this request until CheckVersion removes it.
                            versionDB.Add(this.ToString(), m_infoList.ToBinary());
                        }
                        catch (Exception e)
                        {
                            // Only an exact IOException is treated as a storage shortage and
                            // reported through the app error without calling didEnd; any other
                            // exception reports failure.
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

            // Saved info is loaded before the comparison because DownloadVersionList cleared it.
            m_dataInfoDB.ReadFrom();
            int num = 0;
            foreach (var item in m_infoList.Items)
            {
                CardPackDataInfo data = m_dataInfoDB.Get(item.ID);
                // No entry means the pack was never written: count it only.
                if (data == null)
                {
                    ++num;
                    continue;
                }
                // Changed version: remove the entry and delete the old files so BootLoad fetches
                // it again; equal version: skip. For example, saved 2 and listed 2 is skipped,
                // while saved 2 and listed 3 adds one to num.
                if (item.Version != data.Version)
                {
                    m_dataInfoDB.Remove(item.ID);
                }
                else
                {
                    continue;
                }
                data.DeletePackData(LocalPathOfInfo, LocalPathOfCard);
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
            // Kept so EndProc can report the result and the start loop can stop once the run has
            // ended.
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
                // The URL is built in three steps: the version's base URL, then AddLocalize, then
                // AddRuntimeOS, each taking the previous result.
                string baseURL = string.Empty;
                baseURL = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURLBase(VERTION_TYPE, FILE_TYPE);
                baseURL = ZALDENEXApp.SharedInstance.VersionManager.AddLocalize(baseURL);
                baseURL = ZALDENEXApp.SharedInstance.VersionManager.AddRuntimeOS(baseURL, VERTION_TYPE);
                return baseURL;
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

            if (!Directory.Exists(LocalPathOfCard))
                Directory.CreateDirectory(LocalPathOfCard);
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        private void DownloadPackData(DownloadingProgessData progressData)
        {
            // Resets per-run state; an error flag left from a previous run would make every
            // response be dropped.
            this.m_bError = false;
            this.m_downloadCount = 0;
            foreach (var info in m_infoList.Items)
            {
                // Stops starting requests once EndProc has run and cleared the callback.
                if (null == m_didEnd)
                    return;
                if (m_dataInfoDB.Get(info.ID) != null)
                    continue;
                // Each call adds one to m_downloadCount before its request is sent.
                this.DownloadPackData(info, this.BaseURL, progressData);
            }
            // No request started: m_didEnd(false) is called directly rather than through EndProc,
            // so the info DB is not saved and m_didEnd stays set.
            if (m_downloadCount <= 0)
            {
                m_didEnd(false);
            }
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        /// <param name="info">データ情報</param>
        /// <param name="baseURL">ベースURL</param>
        private void DownloadPackData(CardPackInfo info, string baseURL, DownloadingProgessData progressData)
        {
            ++m_downloadCount;
            MCNetManager.SharedInstance.StartConnectGet(CardPackLocalStorage.NET_TAG, MCDownloadDataType.BINARY.GetNetPriority()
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
                    // After a write failure, responses still arriving are ignored.
                    if (m_bError)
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
            CardPackData packData = new CardPackData();
            try
            {
                // Parses, writes into both directories, then records the info, so an entry exists
                // only for a pack that was written.
                packData.LoadFrom(data);
                packData.WriteTo(CardPackLocalStorage.LocalPathOfInfo, CardPackLocalStorage.LocalPathOfCard);
                m_dataInfoDB.Add(packData);
            }
            catch (System.Exception e)
            {
                // A failure cancels other requests and sets m_bError so responses in flight are
                // dropped; an exact IOException is reported as a storage shortage and anything
                // else as a general exception, and m_didEnd is not called here.
                MCNetManager.StopForTag(NET_TAG);
                this.m_bError = true;
                ZALDENEXApp.SharedInstance.SetError(e.GetType() == typeof(System.IO.IOException) ? ZALDENEXApp.ErrorStateType.LackOfLocalStorage : ZALDENEXApp.ErrorStateType.Exception);
                return;
            }
            // The bundle list is cleared and the reference dropped before a full collection, so
            // this pack's memory can be freed before the next response.
            packData.ABundleList.Clear();
            packData = null;
            System.GC.Collect();

            progressData.AddDownloadEndNum(1);

            // When the last open request has been written, the run ends with success. Example: 4
            // started, and the fourth written pack brings the count to 0.
            if (--m_downloadCount <= 0)
                EndProc(true);
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="bSuccess">成功:true 失敗:false</param>
        private void EndProc(bool bSuccess)
        {
            // Returns when the run has already been reported, so a second error or a late success
            // does nothing.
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
