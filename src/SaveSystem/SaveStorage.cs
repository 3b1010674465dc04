/*
 * Abstract storage contracts. SaveStorage is a typed key-value store that takes a default for
 * missing keys. Profile adds an id, a name, a deleted flag and object save and load. Settings
 * keeps the profile id list, the current id and the highest id in a SettingsDataManager. Each
 * change method in Settings calls the subclass's SaveSettings right after editing the data.
 */
using System.Collections.Generic;

namespace SaveSystem
{
    public abstract class SaveStorage
    {
        public abstract string GetValue(string key, string defValue);
        public abstract int GetValue(string key, int defValue);
        
        public abstract float GetValue(string key, float defValue);
        
        public abstract void SetValue(string key, float data);
        
        public abstract void SetValue(string key, int data);
		
        public abstract void SetValue(string key, string data);
        
        public abstract bool HasValue(string key);
        
        public abstract void DeleteValue(string key);
    }

    public abstract class Profile:SaveStorage{

        protected int id=0;
        protected string name;
        /// <summary>
        /// Held only in memory; SaveManager sets it when the current profile is deleted.
        /// </summary>
        private bool deleted=false;

        public int ID{
            get{return id;}
        }

        public string Name
        {
            get{ return name;}
        }

        public bool Deleted
        {
            get{ return deleted;}
            set{ deleted=value;}
        }

        public abstract void rename(string newName);

        public abstract void SaveData<T>(ISaveable<T> saveable);
        
        public abstract T LoadData<T>(ISaveable<T> saveable);
        
        public abstract T LoadData<T>(string key);

        /// <summary>
        /// Does nothing unless a backend overrides it.
        /// </summary>
        public virtual void SaveOneFile(){}

    }

    public abstract class Settings   
    {
        protected SettingsDataManager dataManager;
        protected bool firstStart=false;

        protected abstract void SaveSettings();

        public Settings()
        {
            UnityEngine.Debug.Log("constructor");
            dataManager=new SettingsDataManager();
        }
        public int CurrentProfileID{
            get { return dataManager.data.currentID;}
        }

        public List<int> ProfilesID{
            get { return dataManager.data.profiles;}
        }

        public bool FirstStart
        {
            get { return firstStart;}
        }

        /// <summary>
        /// The new id is maxID + 1, so maxID 4 gives 5. Deleting never lowers maxID, so ids are not
        /// reused.
        /// </summary>
        public virtual int addProfile()
        {
            int id=dataManager.data.maxID+1;
            dataManager.data.maxID=id;
            dataManager.data.profiles.Add(id);
            SaveSettings();
            return id;
        }

        public virtual void deleteProfile(int ID)
        {
            // Removing an id that is not in the list changes nothing, but the settings are still
            // saved.
            dataManager.data.profiles.Remove(ID);
            SaveSettings();
        }

        public virtual void setCurrent(int ID)
        {
            // Stores any id without checking that it is in the profile list.
            dataManager.data.currentID=ID;
            SaveSettings();
        }
    }


}
