/*
 * Empty Game flag component; Entitas generates an is-flag for it.
 */
using Entitas;
using UnityEngine;

[Game]
public class CameraComponent:IComponent
{
    
}
