/// <summary>
/// The Character of a player; the code tests for this exact type.
/// </summary>
public class PlayerCharacter : Character {
	public void ReleaseBannerSprite() {
	}

	public void ReleaseEffectSprite() {
	}
}
