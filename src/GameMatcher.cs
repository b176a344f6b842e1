/// <summary>
/// Hands out one reusable matcher per GameEntity component, each selecting the entities that carry
/// that single component, plus four helpers that build matchers over several components at once.
/// Each property reads its own private static field and, while that field is still null, builds an
/// all-of matcher from the matching GameComponentsLookup index, copies
/// GameComponentsLookup.componentNames onto it, stores it and returns it. Every later read returns
/// that same stored instance. The static fields are the only state, shared by all callers. No call
/// order is required, because each matcher is created on its own first read. The AllOf and AnyOf
/// helpers keep no cache of their own and simply forward to Entitas.Matcher&lt;GameEntity&gt;.
/// </summary>
public sealed class GameMatcher {

    /// <summary>
    /// Cache behind the AIAction property. Like every field in this list, it stays null until its
    /// property is first read, then holds the one matcher that property returns from then on.
    /// Nothing in this class sets it back to null.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherAIAction;
    static Entitas.IMatcher<GameEntity> _matcherAIAngleType;
    /// <summary>
    /// Cache for the AI property alone. It is separate from the AIAction, AIConfig and other
    /// AI-prefixed caches, since each component has its own field even when the names share a
    /// prefix.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherAI;
    static Entitas.IMatcher<GameEntity> _matcherAIConfig;
    static Entitas.IMatcher<GameEntity> _matcherAICurrentTick;
    static Entitas.IMatcher<GameEntity> _matcherAIDied;
    static Entitas.IMatcher<GameEntity> _matcherAIGoHomePoint;
    static Entitas.IMatcher<GameEntity> _matcherAINewConfig;
    static Entitas.IMatcher<GameEntity> _matcherAIRebuild;
    static Entitas.IMatcher<GameEntity> _matcherAISignTarget;
    static Entitas.IMatcher<GameEntity> _matcherAITarget;
    static Entitas.IMatcher<GameEntity> _matcherAITick;
    static Entitas.IMatcher<GameEntity> _matcherAlpha;
    static Entitas.IMatcher<GameEntity> _matcherAngle;
    static Entitas.IMatcher<GameEntity> _matcherCameraA;
    static Entitas.IMatcher<GameEntity> _matcherCameraBoundary;
    /// <summary>
    /// Camera and CameraA are cached in separate fields, so reading one never builds or returns the
    /// other's matcher.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherCamera;
    static Entitas.IMatcher<GameEntity> _matcherCameraDistance;
    static Entitas.IMatcher<GameEntity> _matcherCameraSize;
    static Entitas.IMatcher<GameEntity> _matcherCaptureBoundary;
    static Entitas.IMatcher<GameEntity> _matcherCapture;
    static Entitas.IMatcher<GameEntity> _matcherCaptureValue;
    static Entitas.IMatcher<GameEntity> _matcherCountry;
    static Entitas.IMatcher<GameEntity> _matcherCreateProp;
    static Entitas.IMatcher<GameEntity> _matcherDepth;
    static Entitas.IMatcher<GameEntity> _matcherDestroy;
    static Entitas.IMatcher<GameEntity> _matcherDirection;
    static Entitas.IMatcher<GameEntity> _matcherGameObject;
    static Entitas.IMatcher<GameEntity> _matcherGas;
    static Entitas.IMatcher<GameEntity> _matcherGasCurLength;
    static Entitas.IMatcher<GameEntity> _matcherGasIndex;
    static Entitas.IMatcher<GameEntity> _matcherGasMoveTime;
    static Entitas.IMatcher<GameEntity> _matcherGasRestart;
    static Entitas.IMatcher<GameEntity> _matcherGasScale;
    static Entitas.IMatcher<GameEntity> _matcherGasState;
    static Entitas.IMatcher<GameEntity> _matcherGasStaticTime;
    static Entitas.IMatcher<GameEntity> _matcherGasTotalLength;
    static Entitas.IMatcher<GameEntity> _matcherGasWinState;
    static Entitas.IMatcher<GameEntity> _matcherHeadCircle;
    static Entitas.IMatcher<GameEntity> _matcherHeadInvincible;
    static Entitas.IMatcher<GameEntity> _matcherHeadTransform;
    static Entitas.IMatcher<GameEntity> _matcherHoldSize;
    static Entitas.IMatcher<GameEntity> _matcherID;
    static Entitas.IMatcher<GameEntity> _matcherInPropSpeedDown;
    static Entitas.IMatcher<GameEntity> _matcherInvicibleCD;
    static Entitas.IMatcher<GameEntity> _matcherInvincible;
    static Entitas.IMatcher<GameEntity> _matcherKillByWho;
    static Entitas.IMatcher<GameEntity> _matcherKillCount;
    static Entitas.IMatcher<GameEntity> _matcherLength;
    static Entitas.IMatcher<GameEntity> _matcherMapBackGround;
    static Entitas.IMatcher<GameEntity> _matcherMapSize;
    static Entitas.IMatcher<GameEntity> _matcherMaterial;
    static Entitas.IMatcher<GameEntity> _matcherMesh;
    static Entitas.IMatcher<GameEntity> _matcherMove;
    static Entitas.IMatcher<GameEntity> _matcherName;
    static Entitas.IMatcher<GameEntity> _matcherNextDirection;
    static Entitas.IMatcher<GameEntity> _matcherNoHealth;
    static Entitas.IMatcher<GameEntity> _matcherNovice;
    static Entitas.IMatcher<GameEntity> _matcherNoviceType;
    static Entitas.IMatcher<GameEntity> _matcherPathColor;
    static Entitas.IMatcher<GameEntity> _matcherPathID;
    static Entitas.IMatcher<GameEntity> _matcherPlayerCaptureRenderer;
    static Entitas.IMatcher<GameEntity> _matcherPlayerCaptureWall;
    /// <summary>
    /// Cache for the Player matcher. The Player-prefixed fields around it each back a different
    /// property and index.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherPlayer;
    static Entitas.IMatcher<GameEntity> _matcherPlayerInHome;
    static Entitas.IMatcher<GameEntity> _matcherPlayerLocation;
    static Entitas.IMatcher<GameEntity> _matcherPlayerOccupation;
    static Entitas.IMatcher<GameEntity> _matcherPlayerOccupationOther;
    static Entitas.IMatcher<GameEntity> _matcherPlayerSignAndCapture;
    static Entitas.IMatcher<GameEntity> _matcherPlayerSignRenderer;
    static Entitas.IMatcher<GameEntity> _matcherPlayerStartEnd;
    static Entitas.IMatcher<GameEntity> _matcherPlayerUpdateCapture;
    static Entitas.IMatcher<GameEntity> _matcherPlayerWillCapture;
    static Entitas.IMatcher<GameEntity> _matcherPool;
    static Entitas.IMatcher<GameEntity> _matcherPosition;
    static Entitas.IMatcher<GameEntity> _matcherPropBigComonent;
    /// <summary>
    /// PropBig and PropBigComonent are two distinct properties with distinct cache fields, and each
    /// is built from its own lookup constant.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherPropBig;
    static Entitas.IMatcher<GameEntity> _matcherProp;
    static Entitas.IMatcher<GameEntity> _matcherPropDirectionTick;
    static Entitas.IMatcher<GameEntity> _matcherPropHoldOn;
    static Entitas.IMatcher<GameEntity> _matcherPropItemLevel;
    static Entitas.IMatcher<GameEntity> _matcherPropLevel;
    static Entitas.IMatcher<GameEntity> _matcherPropShield;
    static Entitas.IMatcher<GameEntity> _matcherPropSpeedDown;
    static Entitas.IMatcher<GameEntity> _matcherPropSpeedUp;
    static Entitas.IMatcher<GameEntity> _matcherPropTimeUsed;
    static Entitas.IMatcher<GameEntity> _matcherPropType;
    static Entitas.IMatcher<GameEntity> _matcherRank;
    static Entitas.IMatcher<GameEntity> _matcherScale;
    static Entitas.IMatcher<GameEntity> _matcherSignBoundary;
    static Entitas.IMatcher<GameEntity> _matcherSign;
    static Entitas.IMatcher<GameEntity> _matcherSignCount;
    static Entitas.IMatcher<GameEntity> _matcherSignValue;
    static Entitas.IMatcher<GameEntity> _matcherSizePercent;
    static Entitas.IMatcher<GameEntity> _matcherSpeed;
    static Entitas.IMatcher<GameEntity> _matcherTrailRadius;
    static Entitas.IMatcher<GameEntity> _matcherTransformIndex;
    static Entitas.IMatcher<GameEntity> _matcherUpdateCameraBoundary;
    static Entitas.IMatcher<GameEntity> _matcherVideoDemo;
    static Entitas.IMatcher<GameEntity> _matcherVipSuitIndex;
    static Entitas.IMatcher<GameEntity> _matcherWallCapture;
    /// <summary>
    /// Last cache field. Together with the fields above, each one pairs with exactly one property
    /// below that reads and fills it.
    /// </summary>
    static Entitas.IMatcher<GameEntity> _matcherWall;

    /// <summary>
    /// Matcher for entities that hold the AIAction component. It can be passed anywhere Entitas
    /// takes an IMatcher&lt;GameEntity&gt;, or combined with others through AllOf and AnyOf at the
    /// end of the class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIAction {
        get {
            // A null field means this is the first read. The matcher is built once here, and on
            // every later read this test fails because the field is already set.
            if (_matcherAIAction == null) {
                // AllOf with a single index yields a matcher whose only requirement is that one
                // component. The cast to the concrete Matcher<GameEntity> is needed because
                // componentNames is set on that class rather than through the IAllOfMatcher
                // interface.
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIAction);
                // Attaching the whole name table lets the matcher describe itself, for example in
                // its string form, by component name rather than by bare index.
                matcher.componentNames = GameComponentsLookup.componentNames;
                // The matcher is stored only after its names are set, so any matcher read back
                // from the field already carries them.
                _matcherAIAction = matcher;
            }

            // Every read after the first returns this same reference. Callers that compare
            // matchers or use them as keys therefore always see one object per component.
            return _matcherAIAction;
        }
    }

    /// <summary>
    /// Selects entities with the AIAngleType component. The first read builds it from
    /// GameComponentsLookup.AIAngleType into _matcherAIAngleType, and later reads reuse it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIAngleType {
        get {
            if (_matcherAIAngleType == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIAngleType);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIAngleType = matcher;
            }

            return _matcherAIAngleType;
        }
    }

    /// <summary>
    /// Selects entities with the AI component only. An entity holding AIAction or AIConfig but not
    /// AI is not matched, since each property tests just its own index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AI {
        get {
            if (_matcherAI == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AI);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAI = matcher;
            }

            return _matcherAI;
        }
    }

    /// <summary>
    /// Matcher for AIConfig, built the same lazy way. Its index list holds exactly one value,
    /// GameComponentsLookup.AIConfig.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIConfig {
        get {
            if (_matcherAIConfig == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIConfig = matcher;
            }

            return _matcherAIConfig;
        }
    }

    /// <summary>
    /// Cached matcher for AICurrentTick. Passing it to AllOf together with AITick, as
    /// AllOf(AICurrentTick, AITick), narrows the result to entities that have both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AICurrentTick {
        get {
            if (_matcherAICurrentTick == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AICurrentTick);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAICurrentTick = matcher;
            }

            return _matcherAICurrentTick;
        }
    }

    /// <summary>
    /// Matches any entity that has the AIDied component, whatever other components it carries. It
    /// is created on first read and then shared.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIDied {
        get {
            if (_matcherAIDied == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIDied);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIDied = matcher;
            }

            return _matcherAIDied;
        }
    }

    /// <summary>
    /// Lazily built matcher over the AIGoHomePoint index, with component names attached so that it
    /// prints by name.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIGoHomePoint {
        get {
            if (_matcherAIGoHomePoint == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIGoHomePoint);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIGoHomePoint = matcher;
            }

            return _matcherAIGoHomePoint;
        }
    }

    /// <summary>
    /// Independent of the AIConfig matcher: AINewConfig has its own lookup constant, its own cache
    /// field and its own matcher instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AINewConfig {
        get {
            if (_matcherAINewConfig == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AINewConfig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAINewConfig = matcher;
            }

            return _matcherAINewConfig;
        }
    }

    /// <summary>
    /// Returns the cached all-of matcher for AIRebuild. Reading it twice yields the identical
    /// object, so callers need not keep their own copy.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AIRebuild {
        get {
            if (_matcherAIRebuild == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AIRebuild);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAIRebuild = matcher;
            }

            return _matcherAIRebuild;
        }
    }

    /// <summary>
    /// Selects entities carrying AISignTarget. It is built on demand from
    /// GameComponentsLookup.AISignTarget and kept in _matcherAISignTarget.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AISignTarget {
        get {
            if (_matcherAISignTarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AISignTarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAISignTarget = matcher;
            }

            return _matcherAISignTarget;
        }
    }

    /// <summary>
    /// Matcher for the AITarget component. AISignTarget is tested through a different index and a
    /// different cached matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AITarget {
        get {
            if (_matcherAITarget == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AITarget);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAITarget = matcher;
            }

            return _matcherAITarget;
        }
    }

    /// <summary>
    /// Single-component matcher for AITick, created on first access. Until then _matcherAITick is
    /// null and no matcher object exists.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> AITick {
        get {
            if (_matcherAITick == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.AITick);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAITick = matcher;
            }

            return _matcherAITick;
        }
    }

    /// <summary>
    /// Matches entities that have the Alpha component. Only the component's presence is tested,
    /// never the data it holds.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Alpha {
        get {
            if (_matcherAlpha == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Alpha);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAlpha = matcher;
            }

            return _matcherAlpha;
        }
    }

    /// <summary>
    /// Cached matcher for Angle, following the same build-once, reuse-after pattern as every
    /// property in this class.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Angle {
        get {
            if (_matcherAngle == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Angle);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherAngle = matcher;
            }

            return _matcherAngle;
        }
    }

    /// <summary>
    /// Matcher for CameraA, kept apart from the Camera matcher. Each one reads its own constant
    /// from GameComponentsLookup.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CameraA {
        get {
            if (_matcherCameraA == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CameraA);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCameraA = matcher;
            }

            return _matcherCameraA;
        }
    }

    /// <summary>
    /// Selects entities with CameraBoundary. Combining it with UpdateCameraBoundary through AllOf
    /// requires both components on the same entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CameraBoundary {
        get {
            if (_matcherCameraBoundary == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CameraBoundary);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCameraBoundary = matcher;
            }

            return _matcherCameraBoundary;
        }
    }

    /// <summary>
    /// Returns the shared matcher for Camera. The first access allocates it; later accesses only
    /// test the field and return it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Camera {
        get {
            if (_matcherCamera == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Camera);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCamera = matcher;
            }

            return _matcherCamera;
        }
    }

    /// <summary>
    /// All-of matcher over the CameraDistance index alone, named through
    /// GameComponentsLookup.componentNames and cached in _matcherCameraDistance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CameraDistance {
        get {
            if (_matcherCameraDistance == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CameraDistance);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCameraDistance = matcher;
            }

            return _matcherCameraDistance;
        }
    }

    /// <summary>
    /// Matcher for CameraSize. An entity that has any of the other Camera-prefixed components but
    /// lacks CameraSize is not matched.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CameraSize {
        get {
            if (_matcherCameraSize == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CameraSize);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCameraSize = matcher;
            }

            return _matcherCameraSize;
        }
    }

    /// <summary>
    /// Lazily created matcher for CaptureBoundary. It shares its name table with every other
    /// matcher in the class but tests only its own index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CaptureBoundary {
        get {
            if (_matcherCaptureBoundary == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CaptureBoundary);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCaptureBoundary = matcher;
            }

            return _matcherCaptureBoundary;
        }
    }

    /// <summary>
    /// Matches entities holding the Capture component. CaptureBoundary and CaptureValue each have a
    /// separate matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Capture {
        get {
            if (_matcherCapture == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Capture);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCapture = matcher;
            }

            return _matcherCapture;
        }
    }

    /// <summary>
    /// Cached single-index matcher for CaptureValue. Passing it with Capture to AnyOf matches
    /// entities that have either component or both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CaptureValue {
        get {
            if (_matcherCaptureValue == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CaptureValue);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCaptureValue = matcher;
            }

            return _matcherCaptureValue;
        }
    }

    /// <summary>
    /// Selects entities with the Country component. The field check means the Entitas matcher is
    /// constructed only once.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Country {
        get {
            if (_matcherCountry == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Country);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCountry = matcher;
            }

            return _matcherCountry;
        }
    }

    /// <summary>
    /// Matcher for CreateProp, built from GameComponentsLookup.CreateProp on first read and reused
    /// afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> CreateProp {
        get {
            if (_matcherCreateProp == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.CreateProp);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherCreateProp = matcher;
            }

            return _matcherCreateProp;
        }
    }

    /// <summary>
    /// Matches any entity that has the Depth component. The result is the same stored reference on
    /// every read after the first.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Depth {
        get {
            if (_matcherDepth == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Depth);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDepth = matcher;
            }

            return _matcherDepth;
        }
    }

    /// <summary>
    /// Selects entities carrying Destroy. Like the others, this property only builds a matcher and
    /// does nothing to the entities themselves.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Destroy {
        get {
            if (_matcherDestroy == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Destroy);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDestroy = matcher;
            }

            return _matcherDestroy;
        }
    }

    /// <summary>
    /// Cached matcher for Direction. NextDirection is matched separately by its own property.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Direction {
        get {
            if (_matcherDirection == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Direction);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherDirection = matcher;
            }

            return _matcherDirection;
        }
    }

    /// <summary>
    /// Matcher for the component indexed by GameComponentsLookup.GameObject, created lazily and
    /// then reused.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GameObject {
        get {
            if (_matcherGameObject == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GameObject);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGameObject = matcher;
            }

            return _matcherGameObject;
        }
    }

    /// <summary>
    /// Selects entities with the Gas component only. The Gas-prefixed properties that follow each
    /// test a different single index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Gas {
        get {
            if (_matcherGas == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Gas);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGas = matcher;
            }

            return _matcherGas;
        }
    }

    /// <summary>
    /// Lazily built matcher for GasCurLength. Combining it with GasTotalLength in AllOf selects
    /// entities that hold both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasCurLength {
        get {
            if (_matcherGasCurLength == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasCurLength);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasCurLength = matcher;
            }

            return _matcherGasCurLength;
        }
    }

    /// <summary>
    /// Matches entities holding GasIndex. It is built once from its lookup constant and then
    /// returned unchanged.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasIndex {
        get {
            if (_matcherGasIndex == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasIndex);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasIndex = matcher;
            }

            return _matcherGasIndex;
        }
    }

    /// <summary>
    /// Cached matcher for GasMoveTime, with component names attached before it is stored.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasMoveTime {
        get {
            if (_matcherGasMoveTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasMoveTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasMoveTime = matcher;
            }

            return _matcherGasMoveTime;
        }
    }

    /// <summary>
    /// Matcher for GasRestart. Presence of the component is all it checks.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasRestart {
        get {
            if (_matcherGasRestart == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasRestart);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasRestart = matcher;
            }

            return _matcherGasRestart;
        }
    }

    /// <summary>
    /// Selects entities with GasScale. This matcher is distinct from the Scale matcher further
    /// down, which uses another index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasScale {
        get {
            if (_matcherGasScale == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasScale);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasScale = matcher;
            }

            return _matcherGasScale;
        }
    }

    /// <summary>
    /// Single-component matcher for GasState, created on first read and kept in _matcherGasState.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasState {
        get {
            if (_matcherGasState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasState = matcher;
            }

            return _matcherGasState;
        }
    }

    /// <summary>
    /// Matches entities that have GasStaticTime. Repeat reads skip construction and return the
    /// cached object.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasStaticTime {
        get {
            if (_matcherGasStaticTime == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasStaticTime);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasStaticTime = matcher;
            }

            return _matcherGasStaticTime;
        }
    }

    /// <summary>
    /// Cached matcher for GasTotalLength, following the same lazy pattern as GasCurLength.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasTotalLength {
        get {
            if (_matcherGasTotalLength == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasTotalLength);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasTotalLength = matcher;
            }

            return _matcherGasTotalLength;
        }
    }

    /// <summary>
    /// Matcher for GasWinState. It is independent of GasState and tests its own index only.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> GasWinState {
        get {
            if (_matcherGasWinState == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.GasWinState);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherGasWinState = matcher;
            }

            return _matcherGasWinState;
        }
    }

    /// <summary>
    /// Selects entities with HeadCircle, built from GameComponentsLookup.HeadCircle on first use.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HeadCircle {
        get {
            if (_matcherHeadCircle == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HeadCircle);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHeadCircle = matcher;
            }

            return _matcherHeadCircle;
        }
    }

    /// <summary>
    /// Matcher for HeadInvincible. An entity holding only Invincible is not matched here, because
    /// the indices come from different constants.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HeadInvincible {
        get {
            if (_matcherHeadInvincible == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HeadInvincible);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHeadInvincible = matcher;
            }

            return _matcherHeadInvincible;
        }
    }

    /// <summary>
    /// Lazily built matcher over the HeadTransform index, shared by all callers once created.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HeadTransform {
        get {
            if (_matcherHeadTransform == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HeadTransform);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHeadTransform = matcher;
            }

            return _matcherHeadTransform;
        }
    }

    /// <summary>
    /// Matches entities carrying HoldSize. The first read stores it in _matcherHoldSize and later
    /// reads return it.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> HoldSize {
        get {
            if (_matcherHoldSize == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.HoldSize);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherHoldSize = matcher;
            }

            return _matcherHoldSize;
        }
    }

    /// <summary>
    /// Cached matcher for the ID component. It is unrelated to PathID, which has its own property.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> ID {
        get {
            if (_matcherID == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.ID);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherID = matcher;
            }

            return _matcherID;
        }
    }

    /// <summary>
    /// Selects entities with InPropSpeedDown, which is a separate component and matcher from
    /// PropSpeedDown.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InPropSpeedDown {
        get {
            if (_matcherInPropSpeedDown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InPropSpeedDown);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInPropSpeedDown = matcher;
            }

            return _matcherInPropSpeedDown;
        }
    }

    /// <summary>
    /// Matcher for InvicibleCD, named exactly as its lookup constant. It is built once and then
    /// reused.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> InvicibleCD {
        get {
            if (_matcherInvicibleCD == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.InvicibleCD);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInvicibleCD = matcher;
            }

            return _matcherInvicibleCD;
        }
    }

    /// <summary>
    /// Matches entities holding Invincible. Combining it through AllOf with InvicibleCD requires
    /// both components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Invincible {
        get {
            if (_matcherInvincible == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Invincible);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherInvincible = matcher;
            }

            return _matcherInvincible;
        }
    }

    /// <summary>
    /// Single-component matcher for KillByWho, created when first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> KillByWho {
        get {
            if (_matcherKillByWho == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.KillByWho);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKillByWho = matcher;
            }

            return _matcherKillByWho;
        }
    }

    /// <summary>
    /// Cached matcher for KillCount. Reads after the first never allocate.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> KillCount {
        get {
            if (_matcherKillCount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.KillCount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherKillCount = matcher;
            }

            return _matcherKillCount;
        }
    }

    /// <summary>
    /// Selects entities with the Length component. It is unrelated to the Gas length matchers,
    /// which use other indices.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Length {
        get {
            if (_matcherLength == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Length);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherLength = matcher;
            }

            return _matcherLength;
        }
    }

    /// <summary>
    /// Matcher for MapBackGround, created lazily with the shared component-name table attached.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MapBackGround {
        get {
            if (_matcherMapBackGround == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MapBackGround);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMapBackGround = matcher;
            }

            return _matcherMapBackGround;
        }
    }

    /// <summary>
    /// Matches entities that have MapSize, cached in _matcherMapSize after the first read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> MapSize {
        get {
            if (_matcherMapSize == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.MapSize);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMapSize = matcher;
            }

            return _matcherMapSize;
        }
    }

    /// <summary>
    /// Cached matcher for Material. An entity with Mesh but not Material is not matched.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Material {
        get {
            if (_matcherMaterial == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Material);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMaterial = matcher;
            }

            return _matcherMaterial;
        }
    }

    /// <summary>
    /// Selects entities with the Mesh component. Passing it and Material to AllOf requires both on
    /// one entity.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Mesh {
        get {
            if (_matcherMesh == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Mesh);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMesh = matcher;
            }

            return _matcherMesh;
        }
    }

    /// <summary>
    /// Matcher for Move, built from GameComponentsLookup.Move the first time it is read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Move {
        get {
            if (_matcherMove == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Move);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherMove = matcher;
            }

            return _matcherMove;
        }
    }

    /// <summary>
    /// Matches entities holding the Name component. It is built once and returned unchanged
    /// afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Name {
        get {
            if (_matcherName == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Name);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherName = matcher;
            }

            return _matcherName;
        }
    }

    /// <summary>
    /// Cached matcher for NextDirection, separate from the Direction matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> NextDirection {
        get {
            if (_matcherNextDirection == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.NextDirection);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherNextDirection = matcher;
            }

            return _matcherNextDirection;
        }
    }

    /// <summary>
    /// Single-index matcher for NoHealth, created lazily.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> NoHealth {
        get {
            if (_matcherNoHealth == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.NoHealth);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherNoHealth = matcher;
            }

            return _matcherNoHealth;
        }
    }

    /// <summary>
    /// Selects entities with Novice. NoviceType is matched through its own property.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Novice {
        get {
            if (_matcherNovice == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Novice);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherNovice = matcher;
            }

            return _matcherNovice;
        }
    }

    /// <summary>
    /// Matcher for NoviceType. Combining it with Novice in AllOf requires an entity to carry both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> NoviceType {
        get {
            if (_matcherNoviceType == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.NoviceType);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherNoviceType = matcher;
            }

            return _matcherNoviceType;
        }
    }

    /// <summary>
    /// Cached matcher for PathColor, built on first read from its lookup constant.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PathColor {
        get {
            if (_matcherPathColor == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PathColor);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPathColor = matcher;
            }

            return _matcherPathColor;
        }
    }

    /// <summary>
    /// Matches entities carrying PathID. Once set, the stored instance is returned on every read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PathID {
        get {
            if (_matcherPathID == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PathID);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPathID = matcher;
            }

            return _matcherPathID;
        }
    }

    /// <summary>
    /// Matcher for PlayerCaptureRenderer, distinct from PlayerSignRenderer and tested only on its
    /// own index.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerCaptureRenderer {
        get {
            if (_matcherPlayerCaptureRenderer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerCaptureRenderer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerCaptureRenderer = matcher;
            }

            return _matcherPlayerCaptureRenderer;
        }
    }

    /// <summary>
    /// Selects entities with PlayerCaptureWall, which is matched independently of the Wall and
    /// WallCapture properties.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerCaptureWall {
        get {
            if (_matcherPlayerCaptureWall == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerCaptureWall);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerCaptureWall = matcher;
            }

            return _matcherPlayerCaptureWall;
        }
    }

    /// <summary>
    /// Cached matcher for the Player component alone. Any entity with Player matches, whatever
    /// other Player-prefixed components it has or lacks.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Player {
        get {
            if (_matcherPlayer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Player);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayer = matcher;
            }

            return _matcherPlayer;
        }
    }

    /// <summary>
    /// Matcher for PlayerInHome, created on first access and then shared.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerInHome {
        get {
            if (_matcherPlayerInHome == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerInHome);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerInHome = matcher;
            }

            return _matcherPlayerInHome;
        }
    }

    /// <summary>
    /// Matches entities holding PlayerLocation, built from GameComponentsLookup.PlayerLocation.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerLocation {
        get {
            if (_matcherPlayerLocation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerLocation);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerLocation = matcher;
            }

            return _matcherPlayerLocation;
        }
    }

    /// <summary>
    /// Cached matcher for PlayerOccupation. PlayerOccupationOther uses a separate index and cache.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerOccupation {
        get {
            if (_matcherPlayerOccupation == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerOccupation);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerOccupation = matcher;
            }

            return _matcherPlayerOccupation;
        }
    }

    /// <summary>
    /// Selects entities with PlayerOccupationOther. Passing both occupation matchers to AnyOf
    /// matches entities that have either one.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerOccupationOther {
        get {
            if (_matcherPlayerOccupationOther == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerOccupationOther);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerOccupationOther = matcher;
            }

            return _matcherPlayerOccupationOther;
        }
    }

    /// <summary>
    /// Single-component matcher for PlayerSignAndCapture. It tests that one index, not the separate
    /// Sign or Capture components.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerSignAndCapture {
        get {
            if (_matcherPlayerSignAndCapture == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerSignAndCapture);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerSignAndCapture = matcher;
            }

            return _matcherPlayerSignAndCapture;
        }
    }

    /// <summary>
    /// Matcher for PlayerSignRenderer, lazily created with the shared component-name table.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerSignRenderer {
        get {
            if (_matcherPlayerSignRenderer == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerSignRenderer);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerSignRenderer = matcher;
            }

            return _matcherPlayerSignRenderer;
        }
    }

    /// <summary>
    /// Matches entities carrying PlayerStartEnd, cached in _matcherPlayerStartEnd.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerStartEnd {
        get {
            if (_matcherPlayerStartEnd == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerStartEnd);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerStartEnd = matcher;
            }

            return _matcherPlayerStartEnd;
        }
    }

    /// <summary>
    /// Cached matcher for PlayerUpdateCapture, built once and then reused on every read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerUpdateCapture {
        get {
            if (_matcherPlayerUpdateCapture == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerUpdateCapture);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerUpdateCapture = matcher;
            }

            return _matcherPlayerUpdateCapture;
        }
    }

    /// <summary>
    /// Selects entities with PlayerWillCapture. The first read allocates it; later reads return the
    /// stored instance.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PlayerWillCapture {
        get {
            if (_matcherPlayerWillCapture == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerWillCapture);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPlayerWillCapture = matcher;
            }

            return _matcherPlayerWillCapture;
        }
    }

    /// <summary>
    /// Matcher for the Pool component, created from GameComponentsLookup.Pool on demand.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Pool {
        get {
            if (_matcherPool == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Pool);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPool = matcher;
            }

            return _matcherPool;
        }
    }

    /// <summary>
    /// Matches entities holding Position. It is often paired with other matchers through AllOf, for
    /// example AllOf(Position, Speed).
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Position {
        get {
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Position);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    /// <summary>
    /// Cached matcher for PropBigComonent, using the name exactly as the lookup constant spells it.
    /// It is separate from PropBig.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropBigComonent {
        get {
            if (_matcherPropBigComonent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropBigComonent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropBigComonent = matcher;
            }

            return _matcherPropBigComonent;
        }
    }

    /// <summary>
    /// Selects entities with PropBig. An entity that has only PropBigComonent is not matched.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropBig {
        get {
            if (_matcherPropBig == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropBig);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropBig = matcher;
            }

            return _matcherPropBig;
        }
    }

    /// <summary>
    /// Matcher for the Prop component alone. Every Prop-prefixed property below tests its own index
    /// instead.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Prop {
        get {
            if (_matcherProp == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Prop);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherProp = matcher;
            }

            return _matcherProp;
        }
    }

    /// <summary>
    /// Single-index matcher for PropDirectionTick, built lazily and then shared.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropDirectionTick {
        get {
            if (_matcherPropDirectionTick == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropDirectionTick);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropDirectionTick = matcher;
            }

            return _matcherPropDirectionTick;
        }
    }

    /// <summary>
    /// Matches entities carrying PropHoldOn. The field stays null until this getter first runs.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropHoldOn {
        get {
            if (_matcherPropHoldOn == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropHoldOn);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropHoldOn = matcher;
            }

            return _matcherPropHoldOn;
        }
    }

    /// <summary>
    /// Cached matcher for PropItemLevel, which is independent of the PropLevel matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropItemLevel {
        get {
            if (_matcherPropItemLevel == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropItemLevel);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropItemLevel = matcher;
            }

            return _matcherPropItemLevel;
        }
    }

    /// <summary>
    /// Selects entities with PropLevel. Combining it with PropItemLevel in AnyOf matches entities
    /// holding either.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropLevel {
        get {
            if (_matcherPropLevel == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropLevel);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropLevel = matcher;
            }

            return _matcherPropLevel;
        }
    }

    /// <summary>
    /// Matcher for PropShield, created on first read and reused thereafter.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropShield {
        get {
            if (_matcherPropShield == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropShield);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropShield = matcher;
            }

            return _matcherPropShield;
        }
    }

    /// <summary>
    /// Matches entities holding PropSpeedDown, which is a different component from InPropSpeedDown.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropSpeedDown {
        get {
            if (_matcherPropSpeedDown == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropSpeedDown);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropSpeedDown = matcher;
            }

            return _matcherPropSpeedDown;
        }
    }

    /// <summary>
    /// Cached matcher for PropSpeedUp. It tests only its index, so an entity with PropSpeedDown
    /// alone is not matched.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropSpeedUp {
        get {
            if (_matcherPropSpeedUp == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropSpeedUp);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropSpeedUp = matcher;
            }

            return _matcherPropSpeedUp;
        }
    }

    /// <summary>
    /// Single-component matcher for PropTimeUsed, built from its lookup constant on demand.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropTimeUsed {
        get {
            if (_matcherPropTimeUsed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropTimeUsed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropTimeUsed = matcher;
            }

            return _matcherPropTimeUsed;
        }
    }

    /// <summary>
    /// Selects entities with PropType. Presence is tested, not which value the component holds.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> PropType {
        get {
            if (_matcherPropType == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.PropType);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherPropType = matcher;
            }

            return _matcherPropType;
        }
    }

    /// <summary>
    /// Matcher for Rank, lazily created with component names attached.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Rank {
        get {
            if (_matcherRank == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Rank);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherRank = matcher;
            }

            return _matcherRank;
        }
    }

    /// <summary>
    /// Matches entities carrying Scale. This is separate from GasScale, which is tested by its own
    /// matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Scale {
        get {
            if (_matcherScale == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Scale);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherScale = matcher;
            }

            return _matcherScale;
        }
    }

    /// <summary>
    /// Cached matcher for SignBoundary, created once and then returned unchanged.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SignBoundary {
        get {
            if (_matcherSignBoundary == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SignBoundary);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSignBoundary = matcher;
            }

            return _matcherSignBoundary;
        }
    }

    /// <summary>
    /// Selects entities with the Sign component alone. SignCount and SignValue have their own
    /// properties.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Sign {
        get {
            if (_matcherSign == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Sign);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSign = matcher;
            }

            return _matcherSign;
        }
    }

    /// <summary>
    /// Matcher for SignCount, built on first access from GameComponentsLookup.SignCount.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SignCount {
        get {
            if (_matcherSignCount == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SignCount);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSignCount = matcher;
            }

            return _matcherSignCount;
        }
    }

    /// <summary>
    /// Matches entities holding SignValue. It pairs with Sign through AllOf when both are required.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SignValue {
        get {
            if (_matcherSignValue == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SignValue);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSignValue = matcher;
            }

            return _matcherSignValue;
        }
    }

    /// <summary>
    /// Single-index matcher for SizePercent, cached in _matcherSizePercent.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> SizePercent {
        get {
            if (_matcherSizePercent == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.SizePercent);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSizePercent = matcher;
            }

            return _matcherSizePercent;
        }
    }

    /// <summary>
    /// Cached matcher for Speed. For example, AllOf(Position, Speed) narrows the set to entities
    /// that have both.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Speed {
        get {
            if (_matcherSpeed == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Speed);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherSpeed = matcher;
            }

            return _matcherSpeed;
        }
    }

    /// <summary>
    /// Selects entities with TrailRadius, built lazily and shared afterwards.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TrailRadius {
        get {
            if (_matcherTrailRadius == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TrailRadius);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTrailRadius = matcher;
            }

            return _matcherTrailRadius;
        }
    }

    /// <summary>
    /// Matcher for TransformIndex, created from its lookup constant the first time it is read.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> TransformIndex {
        get {
            if (_matcherTransformIndex == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.TransformIndex);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherTransformIndex = matcher;
            }

            return _matcherTransformIndex;
        }
    }

    /// <summary>
    /// Matches entities carrying UpdateCameraBoundary. It is independent of CameraBoundary, which
    /// has its own index and matcher.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> UpdateCameraBoundary {
        get {
            if (_matcherUpdateCameraBoundary == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.UpdateCameraBoundary);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherUpdateCameraBoundary = matcher;
            }

            return _matcherUpdateCameraBoundary;
        }
    }

    /// <summary>
    /// Cached matcher for VideoDemo. Only the component's presence is tested.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> VideoDemo {
        get {
            if (_matcherVideoDemo == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.VideoDemo);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVideoDemo = matcher;
            }

            return _matcherVideoDemo;
        }
    }

    /// <summary>
    /// Selects entities with VipSuitIndex, built once and then reused for all callers.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> VipSuitIndex {
        get {
            if (_matcherVipSuitIndex == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.VipSuitIndex);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherVipSuitIndex = matcher;
            }

            return _matcherVipSuitIndex;
        }
    }

    /// <summary>
    /// Matcher for WallCapture, separate from both Wall and PlayerCaptureWall.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> WallCapture {
        get {
            if (_matcherWallCapture == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.WallCapture);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWallCapture = matcher;
            }

            return _matcherWallCapture;
        }
    }

    /// <summary>
    /// Last of the cached single-component matchers, matching entities that hold the Wall
    /// component.
    /// </summary>
    public static Entitas.IMatcher<GameEntity> Wall {
        get {
            if (_matcherWall == null) {
                var matcher = (Entitas.Matcher<GameEntity>)Entitas.Matcher<GameEntity>.AllOf(GameComponentsLookup.Wall);
                matcher.componentNames = GameComponentsLookup.componentNames;
                _matcherWall = matcher;
            }

            return _matcherWall;
        }
    }

    /// <summary>
    /// Builds an all-of matcher directly from raw component indices. For example,
    /// AllOf(GameComponentsLookup.Position, GameComponentsLookup.Speed) matches only entities
    /// holding both. Unlike the properties, this method caches nothing and attaches no component
    /// names itself.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, typically the single-component properties above, into one all-of
    /// matcher, as in AllOf(GameMatcher.Position, GameMatcher.Speed). The returned IAllOfMatcher
    /// can be narrowed further with AnyOf or NoneOf.
    /// </summary>
    public static Entitas.IAllOfMatcher<GameEntity> AllOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of counterpart taking raw indices: an entity matches when it has at least one of the
    /// listed components. For example, AnyOf(GameComponentsLookup.Wall,
    /// GameComponentsLookup.WallCapture) matches an entity with either or both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<GameEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of over existing matchers, as in AnyOf(GameMatcher.Prop, GameMatcher.PropBig), which
    /// matches entities holding at least one of them. The returned IAnyOfMatcher can still take a
    /// NoneOf clause to exclude components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<GameEntity> AnyOf(params Entitas.IMatcher<GameEntity>[] matchers) {
        return Entitas.Matcher<GameEntity>.AnyOf(matchers);
    }
}
