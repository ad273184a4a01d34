/*
 * Keeps map packs on local storage, where one pack is split into several parts with their own
 * version and download. After the same version-list steps as the other pack storages,
 * CheckDownloadingNum marks a whole pack outdated when any of its parts is, deletes those parts
 * and counts the missing ones. BootLoad starts a coroutine that downloads the missing parts one at
 * a time into a Temp directory and records each one. UnionFile then reads the temp files in list
 * order and joins each pack's parts into the map directory. EndProc saves the info DB and reports
 * through m_didEnd once. The class is a MonoBehaviour because its coroutines run on this
 * component, so it stops working once the component is destroyed.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

using ElbeRix.Unity.Net;
using ElbeRix.Unity;

namespace ZALDENEX.Net {
    /// <summary>
    /// Must be attached to a GameObject, since BootLoad and the parse step use StartCoroutine.
    /// </summary>
    public class MapPackLocalStorage : MonoBehaviour, IDownloadingAssets {
        private static readonly string NET_TAG = "MapPack";
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_map;
        private static readonly FileType FILE_TYPE = FileType.asset;

        private MapPackInfoList m_infoList = null;
        private int m_downloadCount = 0;
        private Action<bool> m_didEnd = null;
        /// <summary>
        /// Records are keyed by pack ID together with SplitID, one record per part.
        /// </summary>
        private SplitPackDataInfoDB<MapPackDataInfo> m_dataInfoDB = new SplitPackDataInfoDB<MapPackDataInfo>(LocalPathOfInfo);
        /// <summary>
        /// True from the start of a part's request until it is recorded or fails; the download loop
        /// waits on it.
        /// </summary>
        private bool m_isNowDownloading = false;
        /// <summary>
        /// Set by OnDestroy so that a late union callback does nothing.
        /// </summary>
        private bool m_isDestroyed = false;

        // プロパティ -------------------------------

        public bool IsNeedDownload { get; private set; }

        // パブリック プロパティ --------------------

        public static string LocalPathOfInfo{
            get{
                return ClientDefine.MapDirectoryPath;
            }
        }

        public static string LocalPathOfTemp{
            get{
                // Downloaded parts are kept here until UnionFile joins them, and then the
                // directory is deleted.
                return ClientDefine.MapDirectoryPath + "Temp";
            }
        }
        public static string LocalPathOfMap{
            get{
                // Joined map data is written to the info path plus "_10".
                return ClientDefine.MapDirectoryPath + "_10";
            }
        }

        // 静的メソッド -----------------------------

        public static void Dispose() {
            ElbeRix.Unity.Net.MCNetManager.StopForTag(NET_TAG);
        }

        public static void Clear()
        {
            // Removes the joined maps, any leftover temp parts and the records.
            if (ZALDENEX.IO.Directory.Exists(LocalPathOfMap)) {
                ZALDENEX.IO.Directory.Delete(LocalPathOfMap, true, false);
            }
            if (ZALDENEX.IO.Directory.Exists(LocalPathOfTemp)) {
                ZALDENEX.IO.Directory.Delete(LocalPathOfTemp, true, false);
            }
            if (ZALDENEX.IO.Directory.Exists(LocalPathOfInfo)) {
                ZALDENEX.IO.Directory.Delete(LocalPathOfInfo, true, false);
            }
        }

        private static void CreateTempDirectory()
        {
            if (!ZALDENEX.IO.Directory.Exists(LocalPathOfTemp)) {
                ZALDENEX.IO.Directory.CreateDirectory(LocalPathOfTemp);
            }
        }

        private static void DeleteTempDirectory()
        {
            if (ZALDENEX.IO.Directory.Exists(LocalPathOfTemp)) {
                ZALDENEX.IO.Directory.Delete(LocalPathOfTemp, true, false);
            }
        }


        // インスタンスメソッド ---------------------

        public void CheckVersion(PackDataVersionListDB versionDB) {
            CheckLocalDirectory();
            if (!ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE)) {
                return;
            }
            // The key is ToString(), not overridden here, so it is the type's full name; removing
            // it forces the list to be fetched again.
            versionDB.Remove(ToString());
        }

        public void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd) {
            m_dataInfoDB.Clear();

            if (versionDB.Exists(ToString())) {
                m_infoList = new MapPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(ToString()), false);
                didEnd(false);
            } else {
                ElbeRix.Unity.Net.MCNetManager.SharedInstance.StartConnectGet(NET_TAG, ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.GetNetPriority(), BaseURL + "0_v_v_0.dat", ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.ToString(), (con) => {
                    if (con.IsError) {
                        didEnd(true);
                        return;
                    }
                    m_infoList = new MapPackInfoList();
                    try {
                        m_infoList.LoadFrom(con.WWW.bytes, true);
                        // The parsed list is cached under the same key so later runs skip this
                        // request.
                        versionDB.Add(ToString(), m_infoList.ToBinary());
                    } catch (System.Exception e) {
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
            // All flags are computed before any record is removed; removing them inside the second
            // loop would hide an outdated part from IsPackChanged when it checks the later parts
            // of the same pack.
            bool[] changed = new bool[m_infoList.Items.Count];
            for (int i = 0; i < m_infoList.Items.Count; ++i) {
                changed[i] = IsPackChanged(m_infoList.Items[i]);
            }
            for (int i = 0; i < m_infoList.Items.Count; ++i) {
                MapPackInfo info = m_infoList.Items[i];
                // When any split part of a pack has changed, every part of that pack is
                // downloaded again so the parts can be joined together.
                MapPackDataInfo dataInfo = m_dataInfoDB.Get(info.ID, info.SplitID);
                // A part with no record counts as one download, whatever the state of its pack.
                if (dataInfo == null) {
                    ++num;
                    continue;
                }
                // Example: pack 5 has parts 0 and 1, and only part 1's stored version differs;
                // both get a flag, so both records and their data are deleted and num grows by 2.
                if (changed[i]) {
                    m_dataInfoDB.Remove(info.ID, info.SplitID);
                    dataInfo.DeletePackData(LocalPathOfInfo, LocalPathOfMap);
                    ++num;
                    continue;
                }
            }

            progressData.AddNeedDownlaodNum(num);
            IsNeedDownload = num > 0;
        }

        /// <summary>
        /// Scans the whole list for every item, so the cost grows with the square of the number of
        /// parts.
        /// </summary>
        private bool IsPackChanged(MapPackInfo info) {
            foreach (MapPackInfo other in m_infoList.Items) {
                if (!other.ID.Equals(info.ID)) {
                    continue;
                }
                MapPackDataInfo otherData = m_dataInfoDB.Get(other.ID, other.SplitID);
                // A part with no record does not mark its pack as changed; only a stored record
                // with a different version does.
                if (otherData != null && other.Version != otherData.Version) {
                    return true;
                }
            }
            return false;
        }

        public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd) {
            m_didEnd = didEnd;
            // The coroutine belongs to this component and stops if the component is destroyed.
            StartCoroutine(DownloadPackData(progressData));
        }


        // プライベート メソッド --------------------

        private string BaseURL { 
            get {
                string baseURL = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VERTION_TYPE, FILE_TYPE);
                return baseURL;
            }
        }

        private static void CheckLocalDirectory()
        {
            if (!ZALDENEX.IO.Directory.Exists(LocalPathOfInfo)) {
                ZALDENEX.IO.Directory.CreateDirectory(LocalPathOfInfo);
            }
            if (!ZALDENEX.IO.Directory.Exists(LocalPathOfMap)) {
                ZALDENEX.IO.Directory.CreateDirectory(LocalPathOfMap);
            }
        }

        private IEnumerator DownloadPackData(DownloadingProgessData progressData) {
            // Temp is created before the loop so each part can be written there.
            CreateTempDirectory();
            m_downloadCount = 0;
            HomeIconFile homeIcon = new HomeIconFile();
            // The home icon file is loaded when it has no cache, before any map part is fetched.
            if (!homeIcon.IsExistCache()) {
                homeIcon.Load();
            }
            foreach (MapPackInfo info in m_infoList.Items ) {
                if (m_didEnd == null) {
                    yield break;
                }

                // A part with a record is current and is not fetched again.
                if (m_dataInfoDB.Get(info.ID, info.SplitID) != null) {
                    continue;
                }

                DownloadPackData(info, BaseURL, progressData);
                // Downloads run one at a time: m_isNowDownloading is cleared when DidDownloadProc
                // succeeds or the download fails (EndProc then stops the loop). On a full storage
                // it stays true, and the loop keeps yielding until the object is destroyed.
                while (m_isNowDownloading) {
                    yield return null;
                }
                // One more frame passes before the next part's request.
                yield return null;
            }
            yield return null;
            if (ZALDENEX.IO.Directory.Exists(LocalPathOfTemp)) {
                // UnionFile joins whatever is in Temp and skips list items that have no temp file.
                yield return StartCoroutine(UnionFile());
            } else {
                EndProc(true); // already downloaded
            }
        }

        private void DownloadPackData(MapPackInfo info, string baseURL, DownloadingProgessData progressData) {
            m_isNowDownloading = true;
            ++m_downloadCount;
            // Each part has its own URL made of the pack ID and the split ID.
            ElbeRix.Unity.Net.MCNetManager.SharedInstance.StartConnectGet(NET_TAG, ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.GetNetPriority(), baseURL + info.ID.ToString() + "_" + info.SplitID.ToString() + ".dat", ElbeRix.Unity.Net.MCDownloadDataType.ItemIconPack.ToString(), (con) => {
                if (con.IsError) {
                    m_isNowDownloading = false;
                    ElbeRix.Unity.Net.MCNetManager.StopForTag(NET_TAG);
                    EndProc(false);
                    return;
                }
                byte[] binary = con.WWW.bytes;

                // The written data is handled in a coroutine on this component, not inside the
                // network callback.
                StartCoroutine(DidDownloadProc(binary, progressData));
                return;
            });
        }

        private IEnumerator DidDownloadProc (byte[] data, DownloadingProgessData progressData) {
            Exception error = null;
            MapPackData packData = new MapPackData();
            try {
                // Any exception is kept, so the yield below can sit outside the try block.
                packData.WriteToTemp(data, LocalPathOfInfo, LocalPathOfTemp);
            } catch (System.Exception e) {
                error = e;
            }
            // The record is added one frame after the write.
            yield return null;

            if (error == null) {
                // The part counts as downloaded only after its temp write succeeded; a failed part
                // gets no record and is fetched on a later run.
                m_dataInfoDB.Add(packData);
            } else {
                // On an exact IOException only the storage error is set; any other error reports
                // failure through EndProc.
                if (error.GetType() == typeof(IOException)) {
                    ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
                } else {
                    m_isNowDownloading = false;
                    EndProc (false);
                }
                yield break;
            }
            packData = null;
            progressData.AddDownloadEndNum(1);
            --m_downloadCount;
            m_isNowDownloading = false;
        }

        private IEnumerator UnionFile() {
            if (m_didEnd == null) {
                EndProc(true);
                yield break;
            }
            Exception error = null;
            // One pack object collects the parts read from Temp until they are joined, and is then
            // replaced with a new one.
            MapPackData packData = new MapPackData();
            int SplitIDCount = 0;
            for (int i=0; i<m_infoList.Items.Count; ++i) {
                string ID = m_infoList.Items[i].ID.ToString();
                string SplitID = m_infoList.Items[i].SplitID.ToString();
                string fileName = ID + "_" + SplitID + ".dat";
                if (m_didEnd == null) {
                    yield break;
                }

                if (!ZALDENEX.IO.File.Exists(LocalPathOfTemp + "/" + fileName)) {
                    continue;
                }
                error = null;
                try {
                    // A part that cannot be read shows the retry dialog and ends the run with
                    // failure.
                    packData.LoadFrom(ZALDENEX.IO.File.ReadAllBytes(LocalPathOfTemp + "/" + fileName));
                } catch (Exception e) {
                    error = e;
                }
                if (error != null) {
                    UnionFileError();
                    EndProc(false);
                    yield break;
                }

                if (m_didEnd == null) {
                    yield break;
                }
                // The count is compared before it is raised. Example: with SplitCount 2, the third
                // temp file read since the last join makes 2 == 2 true and triggers the join.
                if (SplitIDCount++ == m_infoList.Items[i].SplitCount) {
                    bool bErrorUnion = false;
                    bool bLoading = true;
                    packData.Union(LocalPathOfMap, (bError) => {
                        // A callback that arrives after OnDestroy is ignored.
                        if (m_isDestroyed) {
                            return;
                        }
                        if (bError) {
                            bErrorUnion = true;
                        } else {
                            // Only a successful join resets the count, so the next pack's parts
                            // start at zero.
                            SplitIDCount = 0;
                        }
                        bLoading = false;
                    });
                    // Waits frame by frame until the join callback clears bLoading.
                    while (bLoading) { // Yield。join待ち
                        yield return null;
                    }
                    if (bErrorUnion) {
                        UnionFileError();
                        EndProc(false);
                        yield break;
                    }
                    packData = null;
                    Memory.GCCollect();
                    packData = new MapPackData();
                }
                // Collects memory on every even index, that is every second list item.
                if (i % 2 == 0) { // 何個ごとにGCを行うかのチェック
                    Memory.GCCollect();
                }
            }
            // Temp is deleted only after every join has succeeded; the failure paths leave it in
            // place.
            DeleteTempDirectory();
            packData = null;
            Memory.GCCollect();
            EndProc(true);
        }

        private void UnionFileError() {
            // Pressing OK on the retry dialog closes it and reboots the app.
            Dialog_SystemOk dialog = Dialog_SystemOk.Open("DOWNLOAD_ERROR_RETRY", true, true, true);
            dialog.DidOk += () => {
                dialog.Dispose();
                ZALDENEXApp.SharedInstance.Reboot();
            };
        }


        private void EndProc(bool bSuccess)
        {
            // Reports once only; after m_didEnd is cleared, later calls do nothing.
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
            // The records stay on disk; only the in-memory copy is dropped before the result is
            // reported.
            m_dataInfoDB.Clear();
            m_didEnd(!bSuccess);
            m_didEnd = null;
        }

        private void OnDestroy() {
            // Read by the union callback in UnionFile.
            m_isDestroyed = true;
        }

    }
}
