/*
 * Plain data. RecordData holds one user's count and avatar for one location behind getters that
 * return the public fields, and SaveRecordData wraps a list of them that starts empty.
 */
using System.Collections.Generic;

namespace Ravenhill.Data
{
    public class RecordData
    {
        public int userId;
        public int locationId;
        public string userName;
        public int count;
        public int avatar;

        public int GetUserId(){ return userId;}
        public int GetLocationId(){ return locationId;}
        public string GetUserName(){ return userName;}
        public int GetUserAvatar(){ return avatar;}
        public int GetCount(){ return count;}
    }

    /// <summary>
    /// A profile's records, saved under PLAYER_RECORDS_KEY.
    /// </summary>
    public class SaveRecordData
    {
        public List<RecordData> listRecords=new List<RecordData>();
    }
}
