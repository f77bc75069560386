/*
 * Maps the numeric race and class ids of a character to image resource paths by array index. The
 * race arrays have 12 entries (indices 0 to 11) and the class array 13 (0 to 12); an id past the
 * end throws IndexOutOfRangeException. The paths are WPF resource paths inside the EvtaVel
 * assembly.
 */
namespace EvtaVel.Library
{
    /// <summary>
    /// Icon paths of the character rows, indexed by race id (1..11) and class id (1..12);
    /// index 0 is never sent by the server. The images are blank placeholders in Assets,
    /// one per path.
    /// </summary>
    public static class Definitions
    {
        /// <summary>
        /// Race id 4 gives PlayerMaleRaceIcons[4], the path ending in race_4_male.png.
        /// </summary>
        public static readonly string[] PlayerMaleRaceIcons =
        {
            "/EvtaVel;component/Assets/Races/race_0_male.png",
            "/EvtaVel;component/Assets/Races/race_1_male.png",
            "/EvtaVel;component/Assets/Races/race_2_male.png",
            "/EvtaVel;component/Assets/Races/race_3_male.png",
            "/EvtaVel;component/Assets/Races/race_4_male.png",
            "/EvtaVel;component/Assets/Races/race_5_male.png",
            "/EvtaVel;component/Assets/Races/race_6_male.png",
            "/EvtaVel;component/Assets/Races/race_7_male.png",
            "/EvtaVel;component/Assets/Races/race_8_male.png",
            "/EvtaVel;component/Assets/Races/race_9_male.png",
            "/EvtaVel;component/Assets/Races/race_10_male.png",
            "/EvtaVel;component/Assets/Races/race_11_male.png"
        };

        /// <summary>
        /// Lines up index for index with the male array; only the _female suffix of the file name
        /// differs.
        /// </summary>
        public static readonly string[] PlayerFemaleRaceIcons =
        {
            "/EvtaVel;component/Assets/Races/race_0_female.png",
            "/EvtaVel;component/Assets/Races/race_1_female.png",
            "/EvtaVel;component/Assets/Races/race_2_female.png",
            "/EvtaVel;component/Assets/Races/race_3_female.png",
            "/EvtaVel;component/Assets/Races/race_4_female.png",
            "/EvtaVel;component/Assets/Races/race_5_female.png",
            "/EvtaVel;component/Assets/Races/race_6_female.png",
            "/EvtaVel;component/Assets/Races/race_7_female.png",
            "/EvtaVel;component/Assets/Races/race_8_female.png",
            "/EvtaVel;component/Assets/Races/race_9_female.png",
            "/EvtaVel;component/Assets/Races/race_10_female.png",
            "/EvtaVel;component/Assets/Races/race_11_female.png"
        };

        /// <summary>
        /// Class id 12 is the last entry, index 12; readonly stops the field being reassigned, but
        /// writing into an element changes it for every reader.
        /// </summary>
        public static readonly string[] PlayerClassIcons =
        {
            "/EvtaVel;component/Assets/Classes/class_0.png",
            "/EvtaVel;component/Assets/Classes/class_1.png",
            "/EvtaVel;component/Assets/Classes/class_2.png",
            "/EvtaVel;component/Assets/Classes/class_3.png",
            "/EvtaVel;component/Assets/Classes/class_4.png",
            "/EvtaVel;component/Assets/Classes/class_5.png",
            "/EvtaVel;component/Assets/Classes/class_6.png",
            "/EvtaVel;component/Assets/Classes/class_7.png",
            "/EvtaVel;component/Assets/Classes/class_8.png",
            "/EvtaVel;component/Assets/Classes/class_9.png",
            "/EvtaVel;component/Assets/Classes/class_10.png",
            "/EvtaVel;component/Assets/Classes/class_11.png",
            "/EvtaVel;component/Assets/Classes/class_12.png"
        };
    }
}
