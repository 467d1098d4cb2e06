/// <summary>
/// Declares plain int enumerations for missions, UI screens, music, results, build and language
/// targets, enemies, items, touch phases, server connections, weapon kinds, payment stores and shop
/// tabs. Each one pins its first member to 0, so a default value always reads as that first member.
/// </summary>
public enum GameMission {
    /// <summary>특정 Enemy들을 일정수 만큼 kill 하는 미션 </summary>
	EnemyKill = 0,
    /// <summary>보스 킬 미션</summary>
	BossKill,
    /// <summary>머물러라</summary>
	Survive,
    /// <summary>랭킹미션</summary>
	Ranking
};
public enum UIStep {
    /// <summary>
    /// Members count up from here, so MapSelect is 1 and ValcanWeapon is 10.
    /// </summary>
    Noexist = 0,
	MapSelect,
	Rank,
	Town,
	Msg,
	Setup,
	MyInfo,
	Play,
	GameHelp,
    MainWeapon,
    ValcanWeapon,
};
/// <summary>배경음악의 타입</summary>
public enum BgmType {
    Noexist = 0,
    Title,
    Play,
    Ending,
};
public enum GameResult {
  Noexist = 0,
  Win,
  Lose,
};
public enum GameBuild {
    GameBuildGlobal = 0,
    GameBuildKakao,
    GameBuildNintendoU,
    GameBuildFacebook
};
public enum GameLanguage {
    Korean = 0,
    English
};
public enum EnemyStyle {
    Line = 0,
    Blob,
    Solo,
    Avoid
};
public enum DropItemKind {
    Gold = 0,
    Booster,
};
public enum EnemySize {
    LightSize = 0,
    MediumSize,
    HeavySize
};
public enum EnemyBulletType {
    Missile = 0,
    Ball,
};
public enum MyHitTest {
	Noexist = 0,
	Began,
    Move,
	End
};
public enum ServerConnection {
    MasterServer = 0,
    GameServer,
    NameServer
};
public enum ValcanKind {
    Normal = 0,
    Valcan,
    Sologun,
    Sniper,
    Seeker,
    Railgun,
    Plasmagun,
    PlasmaBeam,
    Pulselaser,
    HeavyPlasmaBeam,
    HeavyPlasmaGun,
    /// <summary>
    /// Counting from Normal at 0, LightningBeam is 11.
    /// </summary>
    LightningBeam
};
public enum PayMarket {
    Google = 0,
    TStore,
    Apple
};
public enum TStorePluginMode {
    development = 0,
    release
};
public enum PhotonLogLevel {
    ErrorsOnly = 0,
    Informational,
    Full
};
public enum PowerItemKind {
    Power = 0,
    Health
};
public enum ShopTab {
    Ruby = 0,
    Gold,
    Star
};
