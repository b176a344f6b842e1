/*
 * Counts down the hold time of each active prop effect by one per frame, regardless of game state.
 * For Bigger, Shield and SpeedUp the decrement edits the value in place and raises no event. Only
 * at zero is the component replaced, which triggers the matching reactive system to undo and
 * remove it. SpeedDown is replaced every frame instead, so its reactive system re-scans nearby
 * players each frame.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using System.Globalization;

/// <summary>
/// Prop tick system.
/// </summary>
public class PropTickSystem : IExecuteSystem
{
    private Contexts ctx;

    IGroup<GameEntity> propBiggers; IGroup<GameEntity> propShield; IGroup<GameEntity> propSpeedUp; IGroup<GameEntity> propSpeedDown;

    public PropTickSystem( Contexts ctx )
    {
        this.ctx = ctx;
        propBiggers = ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.PropBig ) );
        propShield = ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.PropShield ) );
        propSpeedUp = ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.PropSpeedUp ) );
        propSpeedDown = ctx.game.GetGroup( GameMatcher.AllOf( GameMatcher.Player , GameMatcher.PropSpeedDown ) );
    }

    public void Execute()
    {
        foreach( var playerEntity in propBiggers.GetEntities() )
        {
            // E.g. holdOnTime 150 at 30 FPS lasts 150 frames, five seconds, before the replace
            // below.
            if( playerEntity.propBig.holdOnTime > 0 )
            {
                playerEntity.propBig.holdOnTime--;
            }
            else
            {
                // The zero replace reloads headScale and pathScale from config, and these are the
                // values PropBiggerSystem divides by.
                playerEntity.ReplacePropBig( 0 , float.Parse(MyinfoData.getBigerPropConfigure(1).headScale, CultureInfo.InvariantCulture) , float.Parse( MyinfoData.getBigerPropConfigure( 1 ).pathScale, CultureInfo.InvariantCulture) );
            }
        };
        foreach( var playerEntity in propShield.GetEntities() )
        {
            if( playerEntity.propShield.holdOnTime > 0 )
            {
                playerEntity.propShield.holdOnTime--;
            }
            else
            {
                playerEntity.ReplacePropShield( 0 , false );
            }
        };
        foreach( var playerEntity in propSpeedUp.GetEntities() )
        {
            if( playerEntity.propSpeedUp.holdOnTime > 0 )
            {
                playerEntity.propSpeedUp.holdOnTime--;
            }
            else
            {
                playerEntity.ReplacePropSpeedUp( 0,float.Parse( MyinfoData.getSpeedUpPropConfigure(1).speed , CultureInfo.InvariantCulture) );

            }
        };
        foreach( var playerEntity in propSpeedDown.GetEntities() )
        {
            int holdOnTime = playerEntity.propSpeedDown.holdOnTime;
			// The existing list is passed on by reference, so the set of slowed players survives
			// each replace.
			List<GameEntity> otherEntites = playerEntity.propSpeedDown.otherEntites;

            if( playerEntity.propSpeedDown.holdOnTime > 0 )
            {
                holdOnTime--; ;
                // Replacing rather than decrementing in place fires PropSpeedDownSystem's
                // collector every frame while the effect is active.
                playerEntity.ReplacePropSpeedDown( holdOnTime , float.Parse(MyinfoData.getSpeedDownPropConfigure(1).speedDown , CultureInfo.InvariantCulture),float.Parse(MyinfoData.getSpeedDownPropConfigure(1).radius, CultureInfo.InvariantCulture), otherEntites );
                
            }
            else
            {   playerEntity.ReplacePropSpeedDown( 0 , float.Parse(MyinfoData.getSpeedDownPropConfigure(1).speedDown, CultureInfo.InvariantCulture) , float.Parse(MyinfoData.getSpeedDownPropConfigure(1).radius, CultureInfo.InvariantCulture), otherEntites);
            }
            
        };
    }
}
