/*
 * Build-wide switches kept as private static fields behind read-only properties; nothing in the
 * class assigns them, so they keep their initial values. Other code reads them to pick the save
 * backend, the language, the feature toggles and the HUD and profile panel resource paths.
 * TakePath gives Application.dataPath with Windows separators.
 */
using UnityEngine;
using System.Text;

public class CrSettings
{
	public const string Company="DalvetraEntertainment/WelvevelGames";
       	public const string AppName="DarkAsylumMysteryAdventure";
	
	/// <summary>
	/// SaveManager uses the file classes only for File; PlayPrefs and SinglePrefs both go to the
	/// PlayerPrefs classes.
	/// </summary>
	public enum TypeSave
	{File, PlayPrefs, SinglePrefs};

        private static TypeSave currentSaveSystem=TypeSave.File;
        private static bool isDebugLoc=false;
        private static bool isNetworkFeature=false;
        private static bool isGovnoBank=false;
        private static bool isDailyBonus=false;
        private static bool isCheets=false;
        private static bool standaloneBuild=true;
        private static bool isLocalBank=true;
        /// <summary>
        /// RecordsLocalServer checks only for English; any other value, Russian included, gives its
        /// default records the non-English name.
        /// </summary>
        private static SystemLanguage lang= SystemLanguage.Russian;
        
        public static bool EnableNetworkFeature{
            get{ return isNetworkFeature;}
        }
        
        public static bool DebugLoc {
       	    get { return isDebugLoc;}
        }

        public static bool EnableCheets {
            get { return isCheets;}
        }

        public static bool EnableDailyBonus {
            get { return isDailyBonus;}
        }

        public static TypeSave SaveSystem {
            get {return currentSaveSystem;}
        }

        public static bool EnableLocalBank {
            get  {return isLocalBank;}
        }

        public static SystemLanguage Language {
            get { return lang;}
        }
        
        public static bool GovnoBank{
            get{ return isGovnoBank;}
        }

        public static bool EnableStandaloneBuild{
            get{ return standaloneBuild;}
        }

        /// <summary>
        /// Copies the path into a StringBuilder so each '/' can be replaced in place;
        /// "C:/Game/Data" becomes "C:\Game\Data".
        /// </summary>
        public static string TakePath()
        {
            StringBuilder sb=new StringBuilder(Application.dataPath);
            for(int i=0;i<sb.Length;i++){
                if(sb[i]=='/') sb[i]='\\';
            }
            return sb.ToString();
        }

        /// <summary>
        /// The network flag is false, so this returns the local list path.
        /// </summary>
        public static string getHudPanelPath(){
            if(isNetworkFeature)
                return "Panels/HUDPanel/ListNetwork";
            else
                return "Panels/HUDPanel/ListLocal";
        }

        /// <summary>
        /// Standalone builds get the profile prefab; other builds get the avatar prefab.
        /// </summary>
        public static string getProfilePanelPath(){
            if(!EnableStandaloneBuild)return "Prefabs/HUD/Avatar";
            else return "Prefabs/HUD/Profile";
        }
}
