/// <summary>
/// Holds a Texture2 reference together with an int size, both set at construction.
/// </summary>
public class SizedRef {
	public int Size;
	public Texture2 Target;

	public SizedRef(int size, Texture2 target) {
		this.Size = size;
		this.Target = target;
	}
}
