/*
 * Declares an invincibility flag component and its integer frame countdown.
 */
using Entitas;
[Game]
public class InvincibleComponent : IComponent { }
public class InvicibleCDComponent : IComponent
{
    public int value;
}
