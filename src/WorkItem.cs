/// <summary>
/// Abstract base for work items kept in the shared GameMain.SpriteList; subclasses supply Execute,
/// and Requeue removes any existing entry before adding it again.
/// </summary>
public abstract class WorkItem {
	public abstract void Execute(UiDrawer drawer);
	public virtual void OnStopped() {
	}
	protected WorkItem() {
	}
	public virtual void Requeue() {
		if (GameMain.SpriteList.ContainsItem(this)) {
			GameMain.SpriteList.RemoveItem(this);
		}
		// Because Enqueue is virtual, a subclass override also decides how Requeue re-adds the
		// item.
		Enqueue();
	}
	public void Dequeue() {
		if (GameMain.SpriteList.ContainsItem(this)) {
			GameMain.SpriteList.RemoveItem(this);
		}
	}
	public virtual void Enqueue() {
		GameMain.SpriteList.AddItem(this);
	}
}
