/*
 * Top-level raft options with change notification, each tagged with the Simple, Advanced or All
 * attribute. The settable doubles ExtraDistanceAroundPart and RaftAirGap each have a read-only int
 * UM companion tagged All.
 */
using System.ComponentModel;

namespace Settings.PathTypeSettings.Raft
{
    public interface IRaftSettings : INotifyPropertyChanged
    {
        [Simple()]
        bool GenerateRaft { get; set; }

        [Advanced()]
        double ExtraDistanceAroundPart { get; set; }
        [All()]
        int ExtraDistanceAroundPartUM { get; }
        [Advanced()]
        int FanSpeedPercent { get; }
        [Advanced()]
        int InfillExtendIntoPerimeterUM { get; }
        [Advanced()]
        double RaftAirGap { get; set; }
        [All()]
        int RaftAirGapUM { get; }
    }
}
