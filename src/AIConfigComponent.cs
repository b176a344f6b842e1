/*
 * Entitas Game component of float settings: four *_radius values, six single-letter values, four
 * *_time values and five angle values. AISystem reads its settings from aINewConfig, not from
 * this.
 */
using Entitas;

[Game]
public class AIConfigComponent : IComponent
{
    public float a_radius;
    public float b_radius;
    public float c_radius;
    public float d_radius;

    public float x;
    public float y;
    public float z;
    public float o;
    public float n;
    public float l;

    public float a_time;
    public float b_time;
    public float c_time;
    public float d_time;

    public float moveAngle;
    public float greenAngle;
    public float blueAngleA;
    public float blueAngleB;
    public float redAngle;
}
