// Replacement for the outside TickedPriorityQueue library: objects that are called back on a fixed
// period of game time through named queues, each serving a bounded number of them a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TickedPriorityQueue
{
	public class TickedObject
	{
		internal readonly Action<object> callback;
		internal float nextTick;

		public TickedObject(Action<object> callback) { this.callback = callback; }

		public float TickLength { get; set; }
	}

	public class UnityTickedQueue
	{
		static readonly Dictionary<string, UnityTickedQueue> instances = new Dictionary<string, UnityTickedQueue>();
		readonly List<TickedObject> queue = new List<TickedObject>();

		public int MaxProcessedPerUpdate { get; set; } = 10;

		public static UnityTickedQueue GetInstance(string name)
		{
			if (!instances.TryGetValue(name, out var q))
			{
				instances[name] = q = new UnityTickedQueue();
				Scene.tickers.Add(q.Update);
			}
			return q;
		}

		public void Add(TickedObject ticked)
		{
			ticked.nextTick = Time.time;
			queue.Add(ticked);
		}

		public bool Remove(TickedObject ticked) => queue.Remove(ticked);

		// Calls back, earliest first, at most MaxProcessedPerUpdate objects whose time has come, and
		// schedules each again TickLength seconds later.
		void Update()
		{
			foreach (var t in queue.Where(t => t.nextTick <= Time.time).OrderBy(t => t.nextTick).Take(MaxProcessedPerUpdate).ToList())
			{
				if (!queue.Contains(t)) continue;
				t.nextTick = Time.time + t.TickLength;
				Scene.Guard("ticked queue", () => { t.callback(t); return null; });
			}
		}
	}
}
