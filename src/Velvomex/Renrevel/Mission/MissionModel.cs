namespace Velvomex.Renrevel.Mission
{
    /// <summary>
    /// A mission; Data.Id is the mission's id.
    /// </summary>
    public class MissionModel
    {
        public MissionData Data = new MissionData();

        public class MissionData
        {
            public int Id;
        }
    }
}
