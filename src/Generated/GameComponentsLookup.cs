// Generated for the Game context: one lookup index per component, in the order of GameMatcher.
public static class GameComponentsLookup {
    /// <summary>
    /// Indices start at 0 and rise by one with no gaps. Each value is the slot of its component in
    /// componentNames and componentTypes below. For example, Speed = 94 gives componentNames[94]
    /// "Speed" and componentTypes[94] typeof(SpeedComponent). Adding or removing a component means
    /// shifting every later index and both arrays together.
    /// </summary>
    public const int AIAction = 0;
    public const int AIAngleType = 1;
    public const int AI = 2;
    public const int AIConfig = 3;
    /// <summary>
    /// The name is the type name without a trailing "Component" where it has one. AICurrentTick,
    /// AIDied, AITick and PlayerInHome are types with no such suffix, so their names equal their
    /// type names.
    /// </summary>
    public const int AICurrentTick = 4;
    public const int AIDied = 5;
    public const int AIGoHomePoint = 6;
    public const int AINewConfig = 7;
    public const int AIRebuild = 8;
    public const int AISignTarget = 9;
    public const int AITarget = 10;
    public const int AITick = 11;
    public const int Alpha = 12;
    public const int Angle = 13;
    public const int CameraA = 14;
    public const int CameraBoundary = 15;
    public const int Camera = 16;
    public const int CameraDistance = 17;
    public const int CameraSize = 18;
    public const int CaptureBoundary = 19;
    public const int Capture = 20;
    public const int CaptureValue = 21;
    public const int Country = 22;
    public const int CreateProp = 23;
    public const int Depth = 24;
    public const int Destroy = 25;
    public const int Direction = 26;
    /// <summary>
    /// This is the slot of GameObjectComponent, the component that EntityLinkExtension.LinkEntity
    /// gives an entity through AddGameObject.
    /// </summary>
    public const int GameObject = 27;
    public const int Gas = 28;
    public const int GasCurLength = 29;
    public const int GasIndex = 30;
    public const int GasMoveTime = 31;
    public const int GasRestart = 32;
    public const int GasScale = 33;
    public const int GasState = 34;
    public const int GasStaticTime = 35;
    public const int GasTotalLength = 36;
    public const int GasWinState = 37;
    public const int HeadCircle = 38;
    public const int HeadInvincible = 39;
    public const int HeadTransform = 40;
    public const int HoldSize = 41;
    public const int ID = 42;
    public const int InPropSpeedDown = 43;
    public const int InvicibleCD = 44;
    public const int Invincible = 45;
    public const int KillByWho = 46;
    public const int KillCount = 47;
    public const int Length = 48;
    public const int MapBackGround = 49;
    public const int MapSize = 50;
    public const int Material = 51;
    public const int Mesh = 52;
    public const int Move = 53;
    public const int Name = 54;
    public const int NextDirection = 55;
    public const int NoHealth = 56;
    public const int Novice = 57;
    public const int NoviceType = 58;
    public const int PathColor = 59;
    public const int PathID = 60;
    public const int PlayerCaptureRenderer = 61;
    public const int PlayerCaptureWall = 62;
    public const int Player = 63;
    public const int PlayerInHome = 64;
    public const int PlayerLocation = 65;
    public const int PlayerOccupation = 66;
    public const int PlayerOccupationOther = 67;
    public const int PlayerSignAndCapture = 68;
    public const int PlayerSignRenderer = 69;
    public const int PlayerStartEnd = 70;
    public const int PlayerUpdateCapture = 71;
    public const int PlayerWillCapture = 72;
    public const int Pool = 73;
    public const int Position = 74;
    /// <summary>
    /// Two neighbouring entries differ only in spelling. Index 75 holds the type PropBigComonent
    /// under the name "PropBigComonent". Index 76 holds PropBigComponent under the name "PropBig".
    /// They are separate components, so they keep separate slots.
    /// </summary>
    public const int PropBigComonent = 75;
    public const int PropBig = 76;
    public const int Prop = 77;
    public const int PropDirectionTick = 78;
    public const int PropHoldOn = 79;
    public const int PropItemLevel = 80;
    public const int PropLevel = 81;
    public const int PropShield = 82;
    public const int PropSpeedDown = 83;
    public const int PropSpeedUp = 84;
    public const int PropTimeUsed = 85;
    public const int PropType = 86;
    public const int Rank = 87;
    public const int Scale = 88;
    public const int SignBoundary = 89;
    public const int Sign = 90;
    public const int SignCount = 91;
    public const int SignValue = 92;
    public const int SizePercent = 93;
    public const int Speed = 94;
    public const int TrailRadius = 95;
    public const int TransformIndex = 96;
    /// <summary>
    /// This slot is UpdateCameraBoundaryComponent, the generated wrapper whose value field holds an
    /// UpdateCameraBoundary.
    /// </summary>
    public const int UpdateCameraBoundary = 97;
    public const int VideoDemo = 98;
    public const int VipSuitIndex = 99;
    /// <summary>
    /// WallCaptureComponent carries the dictionary of wall cells keyed by map position. The
    /// flag-only WallComponent follows at 101.
    /// </summary>
    public const int WallCapture = 100;
    public const int Wall = 101;
    /// <summary>
    /// This is the count of components: the last index, 101, plus one. GameContext passes it to the
    /// Entitas.Context base constructor as the number of component slots per entity. So it must
    /// equal the length of both arrays below, or later indices have no slot.
    /// </summary>
    public const int TotalComponents = 102;
    /// <summary>
    /// These are display names by index, in the same order as the constants above. Entry i names
    /// the component whose constant is i.
    /// </summary>
    public static readonly string[] componentNames = {
        "AIAction", "AIAngleType", "AI", "AIConfig", "AICurrentTick", "AIDied", "AIGoHomePoint", "AINewConfig",
        "AIRebuild", "AISignTarget", "AITarget", "AITick", "Alpha", "Angle", "CameraA", "CameraBoundary",
        "Camera", "CameraDistance", "CameraSize", "CaptureBoundary", "Capture", "CaptureValue", "Country", "CreateProp",
        "Depth", "Destroy", "Direction", "GameObject", "Gas", "GasCurLength", "GasIndex", "GasMoveTime",
        "GasRestart", "GasScale", "GasState", "GasStaticTime", "GasTotalLength", "GasWinState", "HeadCircle", "HeadInvincible",
        "HeadTransform", "HoldSize", "ID", "InPropSpeedDown", "InvicibleCD", "Invincible", "KillByWho", "KillCount",
        "Length", "MapBackGround", "MapSize", "Material", "Mesh", "Move", "Name", "NextDirection",
        "NoHealth", "Novice", "NoviceType", "PathColor", "PathID", "PlayerCaptureRenderer", "PlayerCaptureWall", "Player",
        "PlayerInHome", "PlayerLocation", "PlayerOccupation", "PlayerOccupationOther", "PlayerSignAndCapture", "PlayerSignRenderer", "PlayerStartEnd", "PlayerUpdateCapture",
        "PlayerWillCapture", "Pool", "Position", "PropBigComonent", "PropBig", "Prop", "PropDirectionTick", "PropHoldOn",
        "PropItemLevel", "PropLevel", "PropShield", "PropSpeedDown", "PropSpeedUp", "PropTimeUsed", "PropType", "Rank",
        "Scale", "SignBoundary", "Sign", "SignCount", "SignValue", "SizePercent", "Speed", "TrailRadius",
        "TransformIndex", "UpdateCameraBoundary", "VideoDemo", "VipSuitIndex", "WallCapture", "Wall",
    };
    /// <summary>
    /// These are component types by index, in the same order as the constants and componentNames.
    /// Entry i is the component type whose constant is i, so a type's position here must match its
    /// constant.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AIActionComponent), typeof(AIAngleTypeComponent), typeof(AIComponent), typeof(AIConfigComponent),
        typeof(AICurrentTick), typeof(AIDied), typeof(AIGoHomePointComponent), typeof(AINewConfigComponent),
        typeof(AIRebuildComponent), typeof(AISignTargetComponent), typeof(AITargetComponent), typeof(AITick),
        typeof(AlphaComponent), typeof(AngleComponent), typeof(CameraAComponent), typeof(CameraBoundaryComponent),
        typeof(CameraComponent), typeof(CameraDistanceComponent), typeof(CameraSizeComponent), typeof(CaptureBoundaryComponent),
        typeof(CaptureComponent), typeof(CaptureValueComponent), typeof(CountryComponent), typeof(CreatePropComponent),
        typeof(DepthComponent), typeof(DestroyComponent), typeof(DirectionComponent), typeof(GameObjectComponent),
        typeof(GasComponent), typeof(GasCurLengthComponent), typeof(GasIndexComponent), typeof(GasMoveTimeComponent),
        typeof(GasRestartComponent), typeof(GasScaleComponent), typeof(GasStateComponent), typeof(GasStaticTimeComponent),
        typeof(GasTotalLengthComponent), typeof(GasWinStateComponent), typeof(HeadCircleComponent), typeof(HeadInvincibleComponent),
        typeof(HeadTransformComponent), typeof(HoldSizeComponent), typeof(IDComponent), typeof(InPropSpeedDownComponent),
        typeof(InvicibleCDComponent), typeof(InvincibleComponent), typeof(KillByWhoComponent), typeof(KillCountComponent),
        typeof(LengthComponent), typeof(MapBackGroundComponent), typeof(MapSizeComponent), typeof(MaterialComponent),
        typeof(MeshComponent), typeof(MoveComponent), typeof(NameComponent), typeof(NextDirectionComponent),
        typeof(NoHealthComponent), typeof(NoviceComponent), typeof(NoviceTypeComponent), typeof(PathColorComponent),
        typeof(PathIDComponent), typeof(PlayerCaptureRendererComponent), typeof(PlayerCaptureWallComponent), typeof(PlayerComponent),
        typeof(PlayerInHome), typeof(PlayerLocationComponent), typeof(PlayerOccupationComponent), typeof(PlayerOccupationOtherComponent),
        typeof(PlayerSignAndCaptureComponent), typeof(PlayerSignRendererComponent), typeof(PlayerStartEndComponent), typeof(PlayerUpdateCaptureComponent),
        typeof(PlayerWillCaptureComponent), typeof(PoolComponent), typeof(PositionComponent), typeof(PropBigComonent),
        typeof(PropBigComponent), typeof(PropComponent), typeof(PropDirectionTickComponent), typeof(PropHoldOnComponent),
        typeof(PropItemLevelComponent), typeof(PropLevelComponent), typeof(PropShieldComponent), typeof(PropSpeedDownComponent),
        typeof(PropSpeedUpComponent), typeof(PropTimeUsedComponent), typeof(PropTypeComponent), typeof(RankComponent),
        typeof(ScaleComponent), typeof(SignBoundaryComponent), typeof(SignComponent), typeof(SignCountComponent),
        typeof(SignValueComponent), typeof(SizePercentComponent), typeof(SpeedComponent), typeof(TrailRadiusComponent),
        typeof(TransformIndexComponent), typeof(UpdateCameraBoundaryComponent), typeof(VideoDemoComponent), typeof(VipSuitIndexComponent),
        typeof(WallCaptureComponent), typeof(WallComponent),
    };
}
