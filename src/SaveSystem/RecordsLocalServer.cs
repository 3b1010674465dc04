/*
 * In-memory local leaderboard. The constructor seeds a default entry for locations 0 to 15 and
 * 100, and SaveManager then passes each loaded profile to addProfileData. topRecord holds the best
 * entry per location. baseTop lists the defaults plus every record that beat the best so far,
 * newest first. userTopDict holds each profile's own entries. Nothing here is written to storage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SaveSystem
{
    public class RecordsLocalServer{
        
        private List<TopData> baseTop;
        private Dictionary<int, TopData> topRecord;
        private Dictionary<int,List<TopData>> userTopDict;
        private Dictionary<int,List<Ravenhill.Data.RecordData>> baseRecord;

        public RecordsLocalServer(){
            baseTop=new List<TopData>();
            topRecord=new Dictionary<int, TopData>();
            userTopDict=new Dictionary<int, List<TopData>>();
            baseRecord=new Dictionary<int, List<Ravenhill.Data.RecordData>>();

            AddDefaultTop();
        }

        public void AddDefaultTop()
        {
            string user="";
            // English gives "default"; any other language gives a fixed non-English name.
            if(CrSettings.Language==SystemLanguage.English)user="default";
            else user="игрок";

            List<Ravenhill.Data.RecordData> defList=new List<Ravenhill.Data.RecordData>();
            for(int i=0;i<16;i++)
            {
                 Ravenhill.Data.RecordData recordData=new Ravenhill.Data.RecordData();
                 // Every default uses userId -100 and count 50.
                 recordData.userId=-100;
                 recordData.locationId=i;
                 recordData.userName=user;
                 recordData.count=50;
                 defList.Add(recordData);
            }

            Ravenhill.Data.RecordData recordData2=new Ravenhill.Data.RecordData();
            recordData2.userId=-100;
            recordData2.locationId=100;
            recordData2.userName=user;
            recordData2.count=50;
            defList.Add(recordData2);

            foreach(Ravenhill.Data.RecordData record in defList)
            {
                // Each default is both listed and stored as the current best for its location.
                TopData topdata=new TopData(record.GetUserId(), record.GetLocationId(), record.GetUserName(), 1000, record.GetUserAvatar(), record.GetCount(), 1);
                baseTop.Add(topdata);
                topRecord.Add(record.GetLocationId(), topdata);
            }
        }

        public void addProfileData(Profile profile)
        {
            // A profile with no saved records is skipped, so getUserRecords returns an empty list
            // for it.
            Ravenhill.Data.SaveRecordData recordData=profile.LoadData<Ravenhill.Data.SaveRecordData>("PLAYER_RECORDS_KEY");
            if(recordData == null){
                return;
            }
            List<Ravenhill.Data.RecordData> records=recordData.listRecords;
            // Dictionary.Add throws ArgumentException if the same profile is added twice.
            baseRecord.Add(profile.ID, records);
            userTopDict.Add(profile.ID, new List<TopData>());
            foreach(Ravenhill.Data.RecordData record in records)
            {
                TopData topdata=new TopData(profile.ID, record.GetLocationId(), record.GetUserName(), 1, record.GetUserAvatar(), record.GetCount(), 10);
                // A record replaces the best only with a strictly higher count: against a default
                // of 50, a 60 replaces it and goes to the front of baseTop, but a 50 does not. A
                // location outside 0–15 and 100 throws KeyNotFoundException.
                if(topRecord[record.GetLocationId()].GetUserCount() < record.GetCount()){
                    baseTop.Insert(0, topdata);
                    topRecord[record.GetLocationId()]=topdata;
                }
                userTopDict[profile.ID].Add(topdata);
            }
        }

        public List<TopData> getAllRecords()
        {
            // Returns the internal list itself, so callers share and can change it.
            return baseTop;
        }

        public List<TopData> getUserRecords(int ProfileID)
        {
            if(userTopDict.ContainsKey(ProfileID))return userTopDict[ProfileID];
            else return new List<TopData>();
        }

        public void RefreshServer()
        {
          
        }
    }
}
