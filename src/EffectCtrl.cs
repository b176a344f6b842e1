/*
 * Sets one sorting order on every child renderer at Awake. For pooled effects, it polls each frame
 * after being enabled and despawns the object to the pool named "p" once its particle system
 * stops.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class EffectCtrl : MonoBehaviour
{
	public ParticleSystem effect;
	public bool isPool=false;
	private Renderer[] renders;
	public int order;

	void Awake(){
		if (effect == null) {
			effect = GetComponent<ParticleSystem> ();
		}


		renders = this.GetComponentsInChildren<Renderer> ();
		for (int i = 0; i < renders.Length; i++) {

			renders [i].sortingOrder=order;
		
		}
	}

	void OnEnable(){
		if (!isPool) {
			return;
		}
		StartCoroutine(EffectDisable());
	}
	
	private IEnumerator EffectDisable(){
		while (true) {
			if (effect.isStopped) {
				PoolManager.Pools["p"].Despawn(transform);
				yield break;
			}
			yield return null;
		}
	}
}
