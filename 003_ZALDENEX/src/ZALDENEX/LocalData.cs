/*
 * Owns the game's local save data: login, deck, config, achievement, quest, tutorial and game
 * data, plus the PCRecord. Init must run before any read or write, because every method uses the
 * objects it creates. ReadFromFile either creates the save directory and writes defaults, or loads
 * each numbered .dat file and writes defaults for any that are missing. Login packs and unpacks
 * itself. Every other file is a MessagePack array encrypted with PACK_KEY through MCEncryptHelper,
 * and most hold the component's own packed array as element 0.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using MsgPack;
using ElbeRix.Unity.IO;

using ZALDENEX.IO;

namespace ZALDENEX
{
    public class LocalData
    {
        /// <summary>
        /// The key passed to MCEncryptHelper for every .dat file written and read here.
        /// </summary>
        private readonly string PACK_KEY = "PACK_KEY_PLACEHOLDER";

        public LoginData Login { get; private set; }
        public DeckData Deck { get; private set; }
        public ConfigData Config { get; private set; }
        public AchievementData Achievement { get; private set; }
        public QuestData Quest { get; private set; }
        public TutorialData Tutorial { get; private set; }
        public GameData GameData { get; private set; }
        public PCRecord PCRecord { get; private set; }

        public void Init()
        {
            // Creating PCRecord reads the Android ID and checks for the external record file at
            // once.
            PCRecord = new PCRecord();
            Login = new LoginData();
            Deck = new DeckData();
            Config = new ConfigData();
            Achievement = new AchievementData();
            Quest = new QuestData();
            Tutorial = new TutorialData();
            GameData = new GameData();
        }

        public void ReadFromFile()
        {
            // A missing directory is treated as a first run: defaults from the new objects are
            // written, and nothing is read.
            if (!IO.Directory.Exists(ClientDefine.SaveDataDirectoryPath))
            {
                IO.Directory.CreateDirectory(ClientDefine.SaveDataDirectoryPath);
                // Must be set before WriteToQuestData, which writes nothing while FileReaded is
                // false.
                Quest.FileReaded = true;

                WriteToLoginFile();
                WriteToConfigFile();
                WriteToGameData();
                WriteToQuestData();
                WriteToTutorialData();
                WriteToAchievementData();
                WriteToConfigFile();

                return;
            }

            // Login is always read. The other files go through the helper, which writes defaults
            // when a file is missing.
            ReadFromLoginFileEx();

            ReadFromFile(FileConfigName, ReadFromConfigFileEx, WriteToConfigFile);
            ReadFromFile(FileGameDataName, ReadFromGameDataEx, WriteToGameData);
            // Set before the quest read, so a missing quest file still gets written by
            // WriteToQuestData.
            Quest.FileReaded = true;
            ReadFromFile(FileQuestDataName, ReadFromQuestDataEx, WriteToQuestData);
            ReadFromFile(FileTutorialDataName, ReadFromTutorialDataEx, WriteToTutorialData);
            ReadFromFile(FileAchieveDataName, ReadFromAchieveDataEx, WriteToAchievementData);
            ReadFromFile(FileDeckDataName, ReadFromDeckDataEx, WriteToDeckFile);
        }

        /// <summary>
        /// Calls existFunc when the file is present and missingFunc when it is not, and returns
        /// whether it was present. Either callback may be null.
        /// </summary>
        private bool ReadFromFile(string filePath, Action existFunc, Action missingFunc)
        {
            if (!IsFileExist(filePath))
            {
                if (missingFunc != null)
                    missingFunc();

                return false;
            }

            if (existFunc != null)
                existFunc();

            return true;
        }

        public void WriteToLoginFile()
        {
            Login.Pack();
        }
        public void WriteToGameData()
        {
            // GameData's packed list is written as the top-level array itself, not wrapped as
            // element 0 like the other files. ReadFromGameDataEx passes the raw bytes to
            // GameData.Unpack.
            List<object> list = GameData.Pack();
            WriteToFile(FileGameDataName, list.ToArray());
        }
        public void WriteToQuestData()
        {
            if (!Quest.FileReaded)
                return;

            List<object> list = new List<object>();
            list.Add(Quest.Pack());
            WriteToFile(FileQuestDataName, list.ToArray());
        }
        public void WriteToTutorialData()
        {
            List<object> list = new List<object>();
            list.Add(Tutorial.Pack());
            WriteToFile(FileTutorialDataName, list.ToArray());
        }
        public void WriteToAchievementData()
        {
            List<object> list = new List<object>();
            list.Add(Achievement.Pack());
            WriteToFile(FileAchieveDataName, list.ToArray());
        }
        public void WriteToConfigFile()
        {
            List<object> list = new List<object>();
            list.Add(Config.Pack());
            WriteToFile(FileConfigName, list.ToArray());
        }
        public void WriteToDeckFile()
        {
            List<object> list = new List<object>();
            list.Add(Deck.Pack());
            WriteToFile(FileDeckDataName, list.ToArray());
        }

        public void SavePlayerData()
        {
            // Marks the login as having a created player before saving, then copies the account ID
            // to the external record. SaveRecord reads Login.AccountID, so the login must already
            // hold it.
            Login.ChangeState(LoginData.State.CreatedPlayer);
            WriteToLoginFile();
            PCRecord.SaveRecord();
        }

        private string FileGameDataName { get { return ClientDefine.SaveDataDirectoryPath + "/0002.dat"; } }
        private string FileConfigName { get { return ClientDefine.SaveDataDirectoryPath + "/0003.dat"; } }
        private string FileQuestDataName { get { return ClientDefine.SaveDataDirectoryPath + "/0004.dat"; } }
        private string FileTutorialDataName { get { return ClientDefine.SaveDataDirectoryPath + "/0005.dat"; } }
        private string FileAchieveDataName { get { return ClientDefine.SaveDataDirectoryPath + "/0006.dat"; } }
        private string FileDeckDataName { get { return ClientDefine.SaveDataDirectoryPath + "/0007.dat"; } }

        void ReadFromLoginFileEx()
        {
            Login.Unpack();
        }
        void ReadFromGameDataEx()
        {
            byte[] read = ReadFromFile(FileGameDataName);
            GameData.Unpack(read);
        }
        void ReadFromQuestDataEx()
        {
            byte[] read = ReadFromFile(FileQuestDataName);
            object[] objList = MsgPackHelper.Unpack(read);

            // Element 0 is the array that QuestData.Pack produced, matching the one-element
            // wrapper that WriteToQuestData builds.
            Quest.Unpack(objList[0] as object[]);
        }
        void ReadFromTutorialDataEx()
        {
            byte[] read = ReadFromFile(FileTutorialDataName);
            object[] objList = MsgPackHelper.Unpack(read);

            Tutorial.Unpack(objList[0] as object[]);
        }
        void ReadFromAchieveDataEx()
        {
            byte[] read = ReadFromFile(FileAchieveDataName);
            object[] objList = MsgPackHelper.Unpack(read);
            Achievement.Unpack(objList[0] as object[]);
        }
        void ReadFromConfigFileEx()
        {
            byte[] read = ReadFromFile(FileConfigName);
            object[] objList = MsgPackHelper.Unpack(read);
            int i = 0;

            Config.Unpack(objList[i++] as object[]);
        }
        void ReadFromDeckDataEx()
        {
            byte[] read = ReadFromFile(FileDeckDataName);
            object[] objList = MsgPackHelper.Unpack(read);
            Deck.Unpack(objList[0] as object[]);
        }

        bool IsFileExist(string filePath)
        {
            return IO.File.Exists(filePath);
        }
        void WriteToFile(string filePath, object[] objList)
        {
            try
            {
                // Packing and encryption errors go to SetError and are not rethrown, so the write
                // methods return normally on failure.
                byte[] packData = new BoxingPacker().Pack(objList);
                MCEncryptHelper.WriteToFile(packData, PACK_KEY, filePath);
            }
            catch (Exception e)
            {
				ZALDENEXApp.SharedInstance.SetError (e);
            }
        }
        byte[] ReadFromFile(string filePath)
        {
            return MCEncryptHelper.ReadFromFile(PACK_KEY, filePath);
        }
    }
}
