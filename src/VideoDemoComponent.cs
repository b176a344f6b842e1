/*
 * Empty marker component with no data.
 */
using UnityEngine;
 using Entitas;

 [Game]
    public class VideoDemoComponent:IComponent
    {

    }
