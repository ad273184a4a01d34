/*
 * Keeps event pack data on local storage in step with a version list from the server. CheckVersion
 * makes sure the event directory exists and drops the cached version list when the version manager
 * reports an update. DownloadVersionList then loads the list from that cache or fetches and caches
 * it. CheckDownloadingNum compares the list with the local info DB, deletes stale packs and counts
 * what must be fetched, and BootLoad fetches missing packs in a coroutine with at most two
 * requests pending. The calls must run in that order, because the later ones read m_infoList,
 * m_dataInfoDB and m_dataContainer set up by DownloadVersionList.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using System;

using ElbeRix.Unity.Net;
using ElbeRix.Unity;

namespace ZALDENEX.Net {
    public class EventPackLocalStorage : IDownloadingAssets {
        /// <summary>
        /// Every request this class starts carries this tag, so Dispose and the failure paths can
        /// stop all of them at once.
        /// </summary>
        private static readonly string NET_TAG = "EventPack";
        private static readonly VersionType VERTION_TYPE = VersionType.eventdata;
        private static readonly FileType FILE_TYPE = FileType.asset;

        /// <summary>
        /// Server list of packs with ID and Version; it is null until DownloadVersionList sets it.
        /// </summary>
        private EventPackInfoList m_infoList = null;
        /// <summary>
        /// Requests started but not yet finished; the coroutine waits on it, and the callback that
        /// brings it to zero calls EndProc.
        /// </summary>
        private int m_downloadCount = 0;
        /// <summary>
        /// Completion callback stored by BootLoad, called with true on failure; EndProcEx sets it
        /// to null after calling it, and the download loop stops when it is null.
        /// </summary>
        private Action<bool> m_didEnd = null;
        private PackDataInfoDB<EventPackDataInfo> m_dataInfoDB = null;
        /// <summary>
        /// Container taken from EventDataMng; downloaded packs are written into it and it is saved
        /// to disk in EndProcEx.
        /// </summary>
        private ElbeRix.Unity.DataFileContainer m_dataContainer = null;


        // プロパティ -------------------------------

        public bool IsNeedDownload {get; private set;}


        // パブリック メソッド -----------------------

        public static void Dispose()
        {
            // Only stops pending requests; no field is reset.
            MCNetManager.StopForTag(NET_TAG);
        }

        public static void Clear()
        {
            if (ZALDENEX.IO.Directory.Exists(ClientDefine.EventDirectoryPath)) {
                ZALDENEX.IO.Directory.Delete(ClientDefine.EventDirectoryPath, true, false);
            }
        }

        public void CheckVersion(PackDataVersionListDB versionDB)
        {
            CheckLocalDirectory();
            if (!ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE)) {
                return;
            }
            // The key is ToString(), which this class does not override, so it is the type's full
            // name; removing it makes the next DownloadVersionList fetch the list again.
            versionDB.Remove(ToString());
        }

        public void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd)
        {
            if (m_dataInfoDB == null) {
                m_dataInfoDB = new PackDataInfoDB<EventPackDataInfo>(ClientDefine.EventDirectoryPath);
            }
            // Both stores are emptied here and read back from disk in CheckDownloadingNum.
            m_dataInfoDB.Clear();
            if (m_dataContainer == null) {
                m_dataContainer = AppMng.Inst.GameMng.QuestMng.EventDataMng.DataContainer;
            }
            m_dataContainer.Clear();

            // With a cached list the callback runs at once, before this method returns.
            if (versionDB.Exists(ToString())) {
                m_infoList = new EventPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(ToString()), false);
                didEnd(false);
            }
            else {
                MCNetManager.SharedInstance.StartConnectGet(NET_TAG, ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.GetNetPriority(), BaseURL + "0_v_v_0.dat", ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.ToString(), (con) => {
                    if (con.IsError) {
                        didEnd(true);
                        return;
                    }
                    m_infoList = new EventPackInfoList();
                    try {
                        m_infoList.LoadFrom(con.WWW.bytes, true);
                        // The parsed list is cached so later runs skip this request until
                        // CheckVersion removes it.
                        versionDB.Add(ToString(), m_infoList.ToBinary());
                    } catch (Exception e) {
                        // The check is on the exact type, so a subclass of IOException takes the
                        // else branch; on a plain IOException only the app error is set and didEnd
                        // is never called.
                        if (e.GetType() == typeof(IOException)) {
                            ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                        }
                        else {
                            didEnd(true);
                        }
                        return;
                    }
                    didEnd(false);
                });
            }
        }

        public void CheckDownloadingNum(DownloadingProgessData progressData)
        {
            IsNeedDownload = false;

            m_dataInfoDB.ReadFrom();
            m_dataContainer.ReadFrom();
            int num = 0;
            for (int i=0; i<m_infoList.Items.Count; ++i) {
                EventPackInfo info = m_infoList.Items[i];
                EventPackDataInfo dataInfo = m_dataInfoDB.Get(info.ID);
                // A listed pack with no local record counts as one download.
                if (dataInfo == null) {
                    ++num;
                    continue;
                }
                // On a version mismatch the record and the pack's data in the container are
                // removed, so the pack counts as missing and BootLoad fetches it again. Example:
                // three packs, one missing, one outdated and one current give num 2 here.
                if (info.Version != dataInfo.Version) {
                    m_dataInfoDB.Remove(info.ID);
                    dataInfo.DeletePackData(m_dataContainer);
                    ++num;
                    continue;
                }
            }

            HomeIconFile file = new HomeIconFile();
            // The home icon cache is cleared and one more item is counted when the cache is absent
            // or any pack will download, so the example above ends at 3.
            if (file.IsExistCache() == false || num > 0) {
                file.ClearLocalCache();
                ++num;
            }

            progressData.AddNeedDownlaodNum(num);
            IsNeedDownload = num > 0;
        }

        public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
        {
            m_didEnd = didEnd;
            // The coroutine runs on a shared coroutine object, since this class is not a
            // component.
            MCCoroutineObject.ExecCoroutine (DownloadPackData(progressData));
        }

        // プライベート メソッド --------------------

        private string BaseURL { 
            get {
                string baseURL = string.Empty;
                {
                    // Unlike the other pack storages, this base URL is also passed through
                    // AddLocalize.
                    baseURL = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURLBase(VERTION_TYPE, FILE_TYPE);
                    baseURL = ZALDENEXApp.SharedInstance.VersionManager.AddLocalize(baseURL);
                }
                return baseURL;
            }
        }

        private static void CheckLocalDirectory()
        {
            if (!ZALDENEX.IO.Directory.Exists(ClientDefine.EventDirectoryPath)) {
                ZALDENEX.IO.Directory.CreateDirectory(ClientDefine.EventDirectoryPath);
            }
        }

        private IEnumerator DownloadPackData(DownloadingProgessData progressData)
        {
            m_downloadCount = 0;
            foreach (EventPackInfo info in m_infoList.Items) {
                // Packs with a record are current, because CheckDownloadingNum already removed the
                // outdated ones.
                if (m_dataInfoDB.Get(info.ID) != null) {
                    continue;
                }
                // Waits while more than one request is pending, so at most two run at once.
                while (m_downloadCount > 1) {
                    yield return null;
                }

                // A null callback means EndProcEx has already reported, for example after a failed
                // request.
                if (m_didEnd == null) {
                    yield break;
                }
                DownloadPackData(info, BaseURL, progressData);
            }

            // When no request was started, success is reported at once and nothing is written to
            // disk.
            if (m_downloadCount <= 0) {
                m_didEnd(false); // already downloaded
            }
        }

        private void DownloadPackData(EventPackInfo info, string baseURL, DownloadingProgessData progressData)
        {
            // The counter goes up before the request starts, so the coroutine's wait sees it at
            // once.
            ++m_downloadCount;
            MCNetManager.SharedInstance.StartConnectGet(NET_TAG, ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.ToString(), (con) => 
                                           {
                if (con.IsError) {
                    MCNetManager.StopForTag(NET_TAG);
                    EndProc(false);
                    return;
                }
                try {
                    EventPackData packData = new EventPackData();
                    packData.LoadFrom(con.WWW.bytes);
                    // The record is added only after the data is in the container, so a failed
                    // pack has no record and is fetched next time.
                    packData.WriteDataTo(m_dataContainer);
                    m_dataInfoDB.Add(packData);
                    packData = null;
                } catch (System.Exception) {
                    // Any parse or write error is Fatal: all coroutines and tagged requests stop,
                    // and m_didEnd is not called.
                    MCCoroutineObject.StopAll();
                    MCNetManager.StopForTag(NET_TAG);
                    ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
                    return;
                }
                Memory.GCCollect();
                progressData.AddDownloadEndNum(1);
                if (--m_downloadCount <= 0) {
                    EndProc(true);
                    return;
                }
            });
        }

        private void EndProc(bool bSuccess)
        {
            // The work runs on a new coroutine object that is not destroyed automatically;
            // EndProcEx disposes of it once the writes are done.
            MCCoroutineObject co = MCCoroutineObject.Create();
            co.DestroyAutomatically = false;
            co.Exec(EndProcEx(co, bSuccess));
        }

        private IEnumerator EndProcEx(MCCoroutineObject co, bool bSuccess)
        {
            // Guards against a second report after m_didEnd was already called and cleared.
            if (m_didEnd == null) {
                yield break;
            }
            Exception error = null;
            try {
                m_dataContainer.WriteTo();
                m_dataInfoDB.WriteTo();
            } catch (Exception e) {
                error = e;
            }
            co.Dispose();
            if (error != null) {
                // On an IOException the storage error is set and the method stops without calling
                // m_didEnd or clearing it.
                if (error.GetType() == typeof(IOException)) {
                    ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                    yield break;
                } else {
                    bSuccess = false;
                }
            }
            if (!bSuccess) {
                MCCoroutineObject.StopAll();
                MCNetManager.StopForTag(NET_TAG);
            }

            // The callback's argument is true on failure.
            m_didEnd(!bSuccess);
            m_didEnd = null;
        }
    }
}
