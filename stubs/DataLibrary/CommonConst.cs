// Stand-in for the maker's DataLibrary common constants: the recorder model and the camera screen.
namespace DataLibrary
{
    /// <summary>
    /// 共通定数
    /// </summary>
    public static class CommonConst
    {
        /// <summary>
        /// Recorder model. The program knows two models and uses several names for each:
        /// the 22 model (three cameras, tables under MOVEINFO, file version "0718") is value 1,
        /// the 17 model (front camera only, flat tables, file version "0715") is value 2.
        /// </summary>
        public enum DALVADEXModel
        {
            None = 0,
            DALVADEX22 = 1,
            DALVADEX = DALVADEX22,
            Normal = DALVADEX22,
            D56Z = DALVADEX22,
            Beta = DALVADEX22,
            RenreLor = DALVADEX22,
            selmelix = DALVADEX22,
            DALVADEX_TYPE_4 = DALVADEX22,
            N17 = 2,
            DALVADEX17 = N17,
            D17v1 = N17,
            Zeta = N17,
        }

        /// <summary>
        /// Camera shown on a screen. The value is also the camera index of the frame data
        /// (0 front, 1 rear, 2 in-vehicle). ToString() must give Front, Rear, InVehicle or None,
        /// which are saved in the settings. Enum.ToString finds a value by binary search over the
        /// names sorted by value (declaration order within a value), so with the aliases below it
        /// lands on the third of the five names of 0 and the first name of 1, 2 and 3: Front is
        /// declared third for that reason.
        /// </summary>
        public enum CameraScreen
        {
            FRONT_CAMERA = 0,
            FrontCamera = 0,
            Front = 0,
            SCREEN_FRONT = 0,
            Left = 0,
            Rear = 1,
            REAR_CAMERA = Rear,
            RearCamera = Rear,
            InVehicle = 2,
            CENTER_CAMERA = InVehicle,
            InvehicleCamera = InVehicle,
            None = 3,
        }
    }
}
