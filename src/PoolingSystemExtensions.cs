/*
 * Extension methods that let a GameObject call PoolingSystem's destroy, particle and sound helpers
 * directly, as in effect.PlayEffect(20), by forwarding to its static methods.
 */
using UnityEngine;
public static class PoolingSystemExtensions  {
	
	//Extension through pooling system
	
	public static void DestroyAPS(this UnityEngine.GameObject myobject)
	{
		PoolingSystem.DestroyAPS(myobject);
	}
	
	public static void PlayEffect(this GameObject particleEffect, int particlesAmount)
	{
		PoolingSystem.PlayEffect(particleEffect,particlesAmount);
	}
	
	
	public static void PlaySound(this GameObject soundSource)
	{
		PoolingSystem.PlaySound(soundSource);
	}
	
}
