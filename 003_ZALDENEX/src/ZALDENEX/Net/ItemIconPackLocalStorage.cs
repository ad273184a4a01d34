/*
 * Keeps item icon packs on local storage in step with a version list from the server, in two
 * directories: one for pack records and one for icon files. CheckVersion creates both directories
 * and drops the cached list after a version update, and DownloadVersionList loads the list from
 * that cache or fetches it. CheckDownloadingNum reads the info DB from disk, deletes outdated
 * packs and counts what is missing. BootLoad then starts one request per missing pack at once,
 * with no limit on how many are pending. EndProc saves the info DB and reports through m_didEnd
 * once, then sets it to null.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ElbeRix.Unity.Net;
using ElbeRix.Unity;

namespace ZALDENEX.Net {

    public class ItemIconPackLocalStorage : IDownloadingAssets {
        private static readonly string NET_TAG = "ItemIconPack";
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_itemicon;
        private static readonly FileType FILE_TYPE = FileType.asset;

        private ItemIconPackInfoList m_infoList = null;
        private int m_downloadCount = 0;
        private Action<bool> m_didEnd = null;
        /// <summary>
        /// Built once at field initialisation; DownloadVersionList empties it in memory, and
        /// CheckDownloadingNum reloads it from disk.
        /// </summary>
        private PackDataInfoDB<ItemIconPackDataInfo> m_dataInfoDB = new PackDataInfoDB<ItemIconPackDataInfo>(LocalPathOfInfo);


        // プロパティ -------------------------------

        public bool IsNeedDownload { get; private set; }

        // パブリック プロパティ --------------------

        public static string LocalPathOfInfo{
            get{
                return ClientDefine.ItemIconDirectoryPath;
            }
        }
        public static string LocalPathOfItemIcon{
            get{
                // Icon files go to the info path plus "_1"; Clear and CheckLocalDirectory handle
                // both directories.
                return ClientDefine.ItemIconDirectoryPath + "_1";
            }
        }

        // 静的メソッド -----------------------------

        public static void Dispose() {
            ElbeRix.Unity.Net.MCNetManager.StopForTag(NET_TAG);
        }

        public static void Clear()
        {
            if (ZALDENEX.IO.Directory.Exists(LocalPathOfItemIcon)) {
                ZALDENEX.IO.Directory.Delete(LocalPathOfItemIcon, true, false);
            }
            if (ZALDENEX.IO.Directory.Exists(LocalPathOfInfo)) {
                ZALDENEX.IO.Directory.Delete(LocalPathOfInfo, true, false);
            }
        }


        // インスタンスメソッド ---------------------

        public void CheckVersion(PackDataVersionListDB versionDB) {
            CheckLocalDirectory();
            if (!ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE)) {
                return;
            }
            // The key is ToString(), not overridden here, so it is the type's full name; removing
            // it forces the next DownloadVersionList to fetch the list.
            versionDB.Remove(ToString());
        }

        public void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd) {
            m_dataInfoDB.Clear();

            if (versionDB.Exists(ToString())) {
                m_infoList = new ItemIconPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(ToString()), false);
                // With a cached list the callback runs before this method returns.
                didEnd(false);
            } else {
                ElbeRix.Unity.Net.MCNetManager.SharedInstance.StartConnectGet(NET_TAG, ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.GetNetPriority(), BaseURL + "0_v_v_0.dat", ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.ToString(), (con) => {
                    if (con.IsError) {
                        didEnd(true);
                        return;
                    }
                    m_infoList = new ItemIconPackInfoList();
                    try {
                        m_infoList.LoadFrom(con.WWW.bytes, true);
                        // Caching the list lets later runs skip the request until a version update
                        // removes the key.
                        versionDB.Add(ToString(), m_infoList.ToBinary());
                    } catch (System.Exception e) {
                        // Only an exact IOException sets the storage error, and then didEnd is
                        // never called; any other error reports failure.
                        if (e.GetType() == typeof(IOException)) {
                            ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                        } else {
                            didEnd(true);
                        }
                        return;
                    }
                    didEnd(false);
                });
            }
        }

        public void CheckDownloadingNum(DownloadingProgessData progressData) {
            IsNeedDownload = false;

            m_dataInfoDB.ReadFrom();

            int num = 0;
            foreach (ItemIconPackInfo info in m_infoList.Items) {
                ItemIconPackDataInfo dataInfo = m_dataInfoDB.Get(info.ID);
                // A pack with no local record counts as one download.
                if (dataInfo == null) {
                    ++num;
                    continue;
                }
                if (info.Version != dataInfo.Version) {
                    m_dataInfoDB.Remove(info.ID);
                    // An outdated pack loses its record and its files in both directories, so it
                    // counts as missing. Example: packs A (no record), B (old version) and C
                    // (current) give num 2.
                    dataInfo.DeletePackData(LocalPathOfInfo, LocalPathOfItemIcon);
                    ++num;
                    continue;
                }
            }

            // Unlike the event storage, no extra item is counted for the home icon cache.
            progressData.AddNeedDownlaodNum(num);
            IsNeedDownload = num > 0;
        }

        public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd) {
            m_didEnd = didEnd;
            // Runs at once, without a coroutine; every request is started before this method
            // returns.
            DownloadPackData(progressData);
        }


        // プライベート メソッド --------------------

        private string BaseURL { 
            get {
                // The URL comes straight from the version manager, with no localisation step.
                string baseURL = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VERTION_TYPE, FILE_TYPE);
                return baseURL;
            }
        }

        private static void CheckLocalDirectory()
        {
            if (!ZALDENEX.IO.Directory.Exists(LocalPathOfInfo)) {
                ZALDENEX.IO.Directory.CreateDirectory(LocalPathOfInfo);
            }
            if (!ZALDENEX.IO.Directory.Exists(LocalPathOfItemIcon)) {
                ZALDENEX.IO.Directory.CreateDirectory(LocalPathOfItemIcon);
            }
        }

        private void DownloadPackData(DownloadingProgessData progressData) {
            m_downloadCount = 0;
            foreach (ItemIconPackInfo info in m_infoList.Items ) {
                // An error callback that runs early clears m_didEnd through EndProc, which stops
                // this loop.
                if (m_didEnd == null) {
                    return;
                }

                // Packs with a record are current, because CheckDownloadingNum removed the
                // outdated ones.
                if (m_dataInfoDB.Get(info.ID) != null) {
                    continue;
                }

                DownloadPackData(info, BaseURL, progressData);
            }

            // When no request was started, EndProc still saves the info DB and reports success.
            if (m_downloadCount <= 0) {
                EndProc(true);  // already downloaded
            }
        }

        private void DownloadPackData(ItemIconPackInfo info, string baseURL, DownloadingProgessData progressData) {
            // The counter goes up before the request, and each successful callback brings it back
            // down.
            ++m_downloadCount;
            ElbeRix.Unity.Net.MCNetManager.SharedInstance.StartConnectGet(NET_TAG, ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.ToString(), (con) => {
                if (con.IsError) {
                    // One failed request stops all the others with this tag and reports failure.
                    ElbeRix.Unity.Net.MCNetManager.StopForTag(NET_TAG);
                    EndProc(false);
                    return;
                }
                ItemIconPackData packData = new ItemIconPackData();
                try {
                    packData.LoadFrom(con.WWW.bytes);
                    // Files go to both directories before the record is added, so a pack whose
                    // write fails has no record and is fetched again next time.
                    packData.WriteTo(LocalPathOfInfo, LocalPathOfItemIcon);
                    m_dataInfoDB.Add(packData);
                } catch (System.Exception e) {
                    // On an exact IOException only the storage error is set; EndProc is not called
                    // and the counter is not lowered, so m_didEnd is never called.
                    if (e.GetType() == typeof(IOException)) {
                        ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                    } else {
                        EndProc(false);
                    }
                    return;
                }

                // The bundle list is released and memory is collected after each pack.
                packData.ABundleList.Clear();
                packData = null;
                Memory.GCCollect();
                progressData.AddDownloadEndNum(1);
                // The callback that brings the counter to zero ends the run with success.
                if (--m_downloadCount <= 0) {
                    EndProc(true);
                    return;
                }
            });
        }

        private void EndProc(bool bSuccess)
        {
            // A null callback means a result was already reported, so later failures or successes
            // are ignored.
            if (m_didEnd == null) {
                return;
            }
            if (!bSuccess) {
                ElbeRix.Unity.Net.MCNetManager.StopForTag(NET_TAG);
            }
            try {
                m_dataInfoDB.WriteTo();
            } catch (Exception e) {
                // An IOException while saving sets the storage error and returns before m_didEnd
                // is called or cleared.
                if (e.GetType() == typeof(IOException)) {
                    ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                    return;
                } else {
                    bSuccess = false;
                }
            }
            // The in-memory records are dropped once they are saved, and the callback is cleared
            // so it runs only once.
            m_dataInfoDB.Clear();
            m_didEnd(!bSuccess);
            m_didEnd = null;
        }
    }
}
