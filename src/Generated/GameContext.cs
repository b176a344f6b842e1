// Generated for the Game context: the context, the Contexts holder, the [Game] attribute and
// Feature (a named Systems).
public sealed partial class GameContext : Entitas.Context<GameEntity> {
    public GameContext() : base(GameComponentsLookup.TotalComponents) { }
}

public partial class Contexts {
    static Contexts _sharedInstance;
    public static Contexts sharedInstance { get { if (_sharedInstance == null) _sharedInstance = new Contexts(); return _sharedInstance; } }
    public GameContext game { get; }
    public Contexts() { game = new GameContext(); }
}

public sealed class GameAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {
    public GameAttribute() : base("Game") { }
}

public class Feature : Entitas.Systems {
    public Feature(string name) { }
}
