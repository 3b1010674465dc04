/*
 * Holds the settings data (current id, highest id, profile id list) and hands out a copy for
 * saving. GetSaveable builds a new SaveData with its own list, so later edits to data do not
 * change an object already passed to the save code. Save and Load are empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SaveSystem{
    public class SettingsDataManager:ISaveableObject,ISaveable<SettingsDataManager.SaveData>
    {
        public SettingsDataManager.SaveData data;
        
        public SettingsDataManager()
        {
            Debug.Log("Constrctor");
            data=new SettingsDataManager.SaveData();
            data.profiles=new List<int>();
        }

        public SettingsDataManager.SaveData GetSaveable()
        {
            SettingsDataManager.SaveData savedata=new SettingsDataManager.SaveData();

            List<int> profiles=new List<int>();
            foreach(int id in data.profiles)
            {
                profiles.Add(id);
            }

            savedata.currentID=data.currentID;
            savedata.maxID=data.maxID;
            savedata.profiles=profiles;
            return savedata;
        }

        public void Save() {
        }
        
        public void Load() {
        }

        public string GetSaveKey() {
            // The settings are stored under this fixed key.
            return "SAVE_SETTINGS_KEY";
        }
        
        public class SaveData {
            public int currentID;
            public int maxID;
            public List<int> profiles;
        }
    }

}
