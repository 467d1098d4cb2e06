/// <summary>Region of the cloud master server</summary>
public enum CloudServerRegion {
    /// <summary>
    /// Explicit zero makes the rest count up: US is 1, Asia 2, Japan 3.
    /// </summary>
    EU = 0,
    US,
    Asia,
    Japan
};
/// <summary>State of the network connection</summary>
public enum ConnectionState {
    /// <summary>
    /// Disconnected is 0, so an unassigned ConnectionState field reads as Disconnected.
    /// </summary>
    Disconnected = 0,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
};
/// <summary>Kind of custom authentication provider</summary>
public enum CustomAuthenticationType : byte {
    Custom = 0,
    Steam,
    Facebook,
    /// <summary>
    /// None is pinned to 255, the top of the byte range, away from Custom 0, Steam 1 and Facebook
    /// 2.
    /// </summary>
    None = 255
};
internal enum JoinType {
    CreateGame = 0,
    JoinGame,
    JoinRandomGame,
    JoinOrCreateOnDemand
};
public enum LobbyType : byte {
    /// <summary>
    /// Values start at 1, so default(LobbyType), which is 0, matches no named member.
    /// </summary>
    Default = 1,
    SqlLobby
};
public enum MatchmakingMode : byte {
    FillRoom = 0,
    SerialMatching,
    RandomMatching
};
public enum OnSerializeRigidBody {
    OnlyVelocity = 0,
    OnlyAngularVelocity,
    All
};
public enum OnSerializeTransform {
    OnlyPosition = 0,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All
};
public enum ViewSynchronization {
    Off = 0,
    ReliableDeltaCompressed,
    Unreliable,
    UnreliableOnChange
};
