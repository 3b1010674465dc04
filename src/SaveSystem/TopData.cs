namespace SaveSystem
{
    /// <summary>
    /// One entry of the records table: who holds a location's record and with what count.
    /// </summary>
    public class TopData
    {
        public readonly int userId;
        public readonly int locationId;
        public readonly string userName;
        public readonly int rank;
        public readonly int avatar;
        public readonly int count;
        public readonly int level;

        public TopData(int userId, int locationId, string userName, int rank, int avatar, int count, int level)
        {
            this.userId=userId;
            this.locationId=locationId;
            this.userName=userName;
            this.rank=rank;
            this.avatar=avatar;
            this.count=count;
            this.level=level;
        }

        public int GetUserCount()
        {
            return count;
        }
    }
}
