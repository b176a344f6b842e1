// Generated for the Game context: the component that wraps UpdateCameraBoundary, the one
// non-component type that carries [Game].
public sealed class UpdateCameraBoundaryComponent : Entitas.IComponent {
    public UpdateCameraBoundary value;
}
