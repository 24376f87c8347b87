/*
 * Sends repeated buy requests for the pending item from a worker thread, one item per request with
 * a pause between requests, and raises a static bulk-buy flag while it runs. WaitAndRelease clears
 * the flag once that thread ends, so `thread` must be assigned first.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
public partial class InventoryPanel : IStateNotifier
{
	/// <summary>
	/// Period is 4*cycle: flat at 0, rising, flat at cycle, then falling; e.g. cycle 10, tick 35
	/// gives 10 - 5 = 5.
	/// </summary>
	private int TriangleWave(int tick, int cycle)
	{
		int num = tick % (4 * cycle);
		if (0 <= num && num < cycle)
		{
			return 0;
		}
		if (cycle <= num && num < cycle * 2)
		{
			return num % cycle;
		}
		if (cycle * 2 <= num && num < cycle * 3)
		{
			return cycle;
		}
		return cycle - num % cycle;
	}
	private sealed class TradeWorker
	{
		public InventoryPanel Owner;
		public sbyte typebuy;
		public short timesleep;
		public short soluong;
		public Thread thread;
		internal void RunTrades()
		{
			InventoryPanel.IsBulkBuying = true;
			for (int i = 0; i < (int)this.soluong; i++)
			{
				// With both prices set, gold is preferred; if neither balance suffices, typebuy
				// keeps its previous value.
				if (this.Owner.PendingItem.SecondaryValue > 0 && this.Owner.PendingItem.PrimaryValue > 0)
				{
					if (GameBootstrap.MainHandler.Gold >= this.Owner.PendingItem.PrimaryValue)
					{
						this.typebuy = 0;
					}
					else if (GameBootstrap.MainHandler.Gems >= this.Owner.PendingItem.SecondaryValue)
					{
						this.typebuy = 1;
					}
				}
				else
				{
					if (this.Owner.PendingItem.PrimaryValue > 0)
					{
						this.typebuy = 0;
					}
					if (this.Owner.PendingItem.SecondaryValue > 0)
					{
						this.typebuy = 1;
					}
				}
				GameClient.GetInstance().SendBuyItem(this.typebuy, this.Owner.PendingItem.Owner.Id, 1);
				Thread.Sleep((int)this.timesleep);
			}
		}
		internal void WaitAndRelease()
		{
			// Polls at the purchase interval.
			while (this.thread.IsAlive)
			{
				Thread.Sleep((int)this.timesleep);
			}
			InventoryPanel.IsBulkBuying = false;
		}
	}
}
