// Stand-in for the PoolManager asset (namespace PathologicalGames), which is not here: only what
// the game's scripts call. A despawned instance is deactivated and kept in its pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool
	{
		public readonly List<Transform> despawned = new List<Transform>();

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
		}
	}
}
