/*
 * Keeps the battle effect packs on the device in step with the server. The calls run in a fixed
 * order. CheckVersion creates both local directories and, on a version change, drops this
 * storage's cached pack list from the shared PackDataVersionListDB, keyed by ToString().
 * DownloadVersionList then loads the list from that cache or from the server, and
 * CheckDownloadingNum compares it with the saved per-pack info and deletes outdated packs.
 * BootLoad runs a coroutine that first loads the effect config and then downloads missing packs
 * one at a time. m_dataInfoDB and m_didEnd carry state across these steps, and EndProc saves the
 * info and reports the result once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElbeRix.Unity.Net;
using UnityEngine;
using File = ZALDENEX.IO.File;
using Directory = ZALDENEX.IO.Directory;

namespace ZALDENEX.Net
{
    /// <summary>
    /// バトルエフェクト端末ストレージ
    /// </summary>
    public class BattleEffectPackLocalStorage : IDownloadingAssets
    {
        // アセットダウンロード用通信タグ名
        private static readonly string NET_TAG = "BattleEffectAssets";
        // バージョンタイプ
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_battleeffect;
        // ファイルタイプ
        private static readonly FileType FILE_TYPE = FileType.asset;

        /// <summary>
        /// Pack list for the current server version, set by DownloadVersionList;
        /// CheckDownloadingNum and the download coroutine read it, so they must run after that call
        /// has finished.
        /// </summary>
        private BattleEffectPackInfoList m_infoList;
        /// <summary>
        /// Per-pack info kept under LocalPathOfInfo; a pack with an entry here counts as already on
        /// the device, which is how the download step decides what to skip.
        /// </summary>
        private PackDataInfoDB<BattleEffectPackDataInfo> m_dataInfoDB = new PackDataInfoDB<BattleEffectPackDataInfo>(BattleEffectPackLocalStorage.LocalPathOfInfo);
        /// <summary>
        /// Packs still to be written in the current BootLoad run; each written pack takes one off,
        /// and reaching zero ends the run.
        /// </summary>
        private int m_downloadCount;
        /// <summary>
        /// BootLoad's completion callback, whose argument is true on error; EndProc sets it to null
        /// after calling it, so null also marks a run that has already ended.
        /// </summary>
        private Action<bool> m_didEnd;

        /// <summary>
        /// Set by CheckDownloadingNum; true when at least one pack or the effect config has to be
        /// fetched.
        /// </summary>
        public bool IsNeedDownload { get; private set; }

        //--------------------------------------------------------------------------------------------------

        /// <summary>
        /// エフェクトホルダ情報のローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>エフェクトホルダ情報ローカルディレクトリパス</value>
        public static string LocalPathOfInfo
        {
            get
            {
                return ClientDefine.BattleEffectDirectoryPath;
            }
        }

        /// <summary>
        /// エフェクトホルダのローカルディレクトリパスを取得する。
        /// </summary>
        /// <value>エフェクトホルダローカルディレクトリパス</value>
        public static string LocalPathOfBattleEffect
        {
            get
            {
                // Pack contents go in a sibling directory whose name adds a suffix to the info
                // path, which is why Clear and CheckLocalDirectory handle both paths.
                return ClientDefine.BattleEffectDirectoryPath + "_1";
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
            // エフェクトホルダ内の全ファイル削除
            if (Directory.Exists(LocalPathOfBattleEffect))
                Directory.Delete(LocalPathOfBattleEffect, true);

            // エフェクトホルダ情報内の全ファイル削除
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
            // Drops info held from an earlier run; CheckDownloadingNum reads it back from disk.
            m_dataInfoDB.Clear();

            // アセットバージョンリストダウンロード
            if (versionDB.Exists(this.ToString()))
            {
                // A cached list exists because CheckVersion did not remove it, so no request is
                // made and success is reported at once.
                m_infoList = new BattleEffectPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(this.ToString()));
                didEnd(false);
            }
            else
            {
                // No cached list: the list file is fetched from the base URL under this storage's
                // tag, so Dispose or EndProc can cancel it.
                MCNetManager.SharedInstance.StartConnectGet(BattleEffectPackLocalStorage.NET_TAG, MCDownloadDataType.INFO.GetNetPriority()
                    , this.BaseURL + "0_v_v_0.dat", MCDownloadDataType.INFO.ToString(), (con) =>
                    {
                        // A network error reports failure through didEnd(true) and leaves
                        // m_infoList as it was.
                        if (con.IsError)
                        {
                            didEnd(true);
                            return;
                        }

                        // アセットバージョンリストをロード
                        m_infoList = new BattleEffectPackInfoList();
                        try
                        {
                            // Stores the parsed list in the version DB in binary form, so later
                            // starts use the cache until CheckVersion removes it.
                            m_infoList.LoadFrom(con.WWW.bytes, true);
                            versionDB.Add(this.ToString(), m_infoList.ToBinary());
                        }
                        catch (Exception e)
                        {
                            // Only an exact IOException (not a subclass) counts as a storage
                            // shortage; it goes to the app error state and didEnd is not called,
                            // while any other exception reports failure.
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

            // Loads the saved per-pack info from disk; it must come before the loop because
            // DownloadVersionList cleared it.
            m_dataInfoDB.ReadFrom();
            int num = 0;
            foreach (var item in m_infoList.Items)
            {
                BattleEffectPackDataInfo data = m_dataInfoDB.Get(item.ID);
                // Pack never written: count it; there are no files to delete.
                if (data == null)
                {
                    ++num;
                    continue;
                }
                // Changed version: the entry is removed and the old files deleted, so the download
                // step, which skips packs that have an entry, fetches it again. Example: saved
                // version 3, list version 4, so the entry goes and num grows by one; equal
                // versions are skipped.
                if (item.Version != data.Version)
                {
                    m_dataInfoDB.Remove(item.ID);
                }
                else
                {
                    continue;
                }
                // Reached only for a changed version; the old info is used to delete that pack's
                // files from both directories.
                data.DeletePackData(LocalPathOfInfo, LocalPathOfBattleEffect);
                ++num;
            }

            // エフェクト設定
            EffectConfigFile configFile = new EffectConfigFile();
            // The effect config is refetched when it has no cache or any pack must be downloaded,
            // and counts as one more item; for example, two outdated packs and an existing cache
            // give num 3.
            if (!configFile.IsExistCache() || 0 < num)
            {
                configFile.ClearLocalCache();
                ++num;
            }

            // Adds this count to the progress total; the download callbacks later add finished
            // items.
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
            // Stored before the coroutine starts, since the coroutine and EndProc use it to tell a
            // live run from an ended one.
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
                // Base URL for this version type and asset file type; the list and pack file names
                // are appended to it.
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

            if (!Directory.Exists(LocalPathOfBattleEffect))
                Directory.CreateDirectory(LocalPathOfBattleEffect);
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        /// <returns>コルーチン</returns>
        private IEnumerator DownloadPackData(DownloadingProgessData progressData)
        {
            // エフェクト設定
            EffectConfigFile configFile = new EffectConfigFile();
            // The config is loaded before any pack, and the coroutine polls each frame until the
            // load callback sets the flag.
            if (!configFile.IsExistCache())
            {
                bool isDownloadEnd = false;
                configFile.Load(() =>
                {
                    isDownloadEnd = true;
                });
                while (!isDownloadEnd)
                    yield return null;
            }

            this.m_downloadCount = 0;
            var downloadList = new List<BattleEffectPackInfo>(m_infoList.Items.Count);
            // Queues only packs with no saved info entry; CheckDownloadingNum has already removed
            // the entries of outdated packs.
            foreach (var info in m_infoList.Items)
            {
                if (m_dataInfoDB.Get(info.ID) != null)
                    continue;
                m_downloadCount++;
                downloadList.Add(info);
            }
            // Nothing to fetch: the run ends at once as a success, which still saves the info DB.
            if (this.m_downloadCount <= 0)
            {
                EndProc(true);
                yield break;
            }

            bool isDownloadError = false;
            foreach (var info in downloadList)
            {
                // A null callback means EndProc already ran, so no further packs are started.
                if (m_didEnd == null)
                    break;
                bool isDownloadEnd = false;
                // Packs are fetched one at a time; the coroutine waits for each callback before
                // sending the next request.
                DownloadPackData(info, this.BaseURL, (bError) =>
                {
                    isDownloadEnd = true;
                    if (bError)
                    {
                        isDownloadError = true;
                        return;
                    }
                    progressData.AddDownloadEndNum(1);
                    // Each written pack takes one off the count, and the last one ends the run
                    // with success. Example: 3 queued gives 2, 1, 0, and EndProc(true) runs after
                    // the third.
                    if (--this.m_downloadCount <= 0)
                    {
                        Memory.GCCollect();
                        EndProc(true);
                    }
                });
                while (!isDownloadEnd)
                    yield return null;
                // A reported error ends the run as failed, which also cancels other requests under
                // this tag.
                if (isDownloadError)
                {
                    EndProc(false);
                    break;
                }
            }
        }

        /// <summary>
        /// アセットのダウンロード
        /// </summary>
        /// <param name="info">データ情報</param>
        /// <param name="baseURL">ベースURL</param>
        /// <param name="didEnd">処理終了Action bError エラー発生</param>
        private void DownloadPackData(BattleEffectPackInfo info, string baseURL, Action<bool> didEnd)
        {
            // The pack file name is the pack ID followed by .dat under the base URL.
            MCNetManager.SharedInstance.StartConnectGet(BattleEffectPackLocalStorage.NET_TAG, MCDownloadDataType.BINARY.GetNetPriority()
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
                    MCCoroutineObject mono = MCCoroutineObject.Create();
                    // The coroutine object is kept alive after its coroutine ends; DidDownloadProc
                    // disposes it itself once the pack is written.
                    mono.DestroyAutomatically = false;
                    mono.StartCoroutine(DidDownloadProc(mono, con.WWW.bytes, didEnd));
                });
        }

        /// <summary>
        /// アセットバンドルロード完了後の処理
        /// </summary>
        /// <param name="co">シャットダウン用コルーチンオブジェクト</param>
        /// <param name="data">パックデータ</param>
        /// <param name="didEnd">処理終了Action bError エラー発生</param>
        /// <returns>コルーチン</returns>
        private IEnumerator DidDownloadProc(MCCoroutineObject co, byte[] data, Action<bool> didEnd)
        {
            BattleEffectPackData packData = new BattleEffectPackData();
            try
            {
                // Parses, writes into both directories, then records the info, so an entry exists
                // only for a pack whose files were written.
                packData.LoadFrom(data);
                packData.WriteTo(BattleEffectPackLocalStorage.LocalPathOfInfo, BattleEffectPackLocalStorage.LocalPathOfBattleEffect);
                m_dataInfoDB.Add(packData);
            }
            catch (Exception e)
            {
                // An exact IOException is reported as a storage shortage and any other exception
                // as a general exception.
                ZALDENEXApp.SharedInstance.SetError(e.GetType() == typeof(System.IO.IOException) ? ZALDENEXApp.ErrorStateType.LackOfLocalStorage : ZALDENEXApp.ErrorStateType.Exception);
                yield break;
            }
            // The reference is dropped and one frame passes before the collection, so the parsed
            // pack can be freed before the next one.
            packData = null;

            yield return null;

            Memory.GCCollect();

            // Reports success to the waiting coroutine, then disposes the coroutine object created
            // for this pack.
            didEnd(false);
            co.Dispose();
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="bSuccess">成功:true 失敗:false</param>
        private void EndProc(bool bSuccess)
        {
            // Makes sure the result is reported at most once per BootLoad; calls after the run has
            // ended return here.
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
                // method returns without clearing the info or calling back; other exceptions turn
                // the result into a failure.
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

            // Frees the in-memory info, then reports !bSuccess, so the callback receives true on
            // error; the callback is cleared after it runs.
            m_dataInfoDB.Clear();
            m_didEnd(!bSuccess);
            this.m_didEnd = null;
        }
    }
}
