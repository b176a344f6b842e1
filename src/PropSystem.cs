/*
 * Declares Entitas components for props: hold-on durations and effect values for each kind of
 * prop, per-kind levels, the prop's type and item level, a direction tick, and marker flags for
 * props and prop creation.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

#region Comonent
[Game]
public class PropBigComonent : IComponent {
     public int holdOnTime;
}

[Game]
public class PropBigComponent:IComponent{
    public int holdOnTime;
    public float headScale;
    public float pathScale;
}

[Game]
public class PropShieldComponent:IComponent{
    public int holdOnTime;
    public bool invincible;
}
[Game]
public class PropSpeedUpComponent:IComponent{
      public int holdOnTime;
      public float addSpeed;
}

[Game]
public class PropLevelComponent:IComponent{
    /// <summary>
    /// One level field for each of the four prop kinds.
    /// </summary>
    public int speedUpPorpLevel;
    public int shieldPropLevel;
    public int bigerPropLevel;
    public int speedDownPropLevel;
}
[Game]
public class PropTypeComponent:IComponent{
    public PropType type;
}
[Game]
public class PropItemLevelComponent : IComponent {
    public int value;
}

[Game]
public class PropDirectionTickComponent:IComponent{
    public int tick;
}

public class PropHoldOnComponent:IComponent{
    public float value;
}
[Game]
public class CreatePropComponent:IComponent{

}
[Game]
public class InPropSpeedDownComponent:IComponent{
     /// <summary>
     /// Keeps a direct reference to another entity rather than an id.
     /// </summary>
     public GameEntity otherEntity;
}
[Game]
public class PropComponent:IComponent{

}

#endregion
