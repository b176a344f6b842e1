/*
 * Entitas component holding the camera size that CameraSystem replaces.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game] // 摄像机尺寸
public class CameraSizeComponent : IComponent
{
    public float value;
}
