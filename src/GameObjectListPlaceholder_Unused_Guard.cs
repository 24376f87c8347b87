/// <summary>
/// Empty class that declares no fields or methods and carries no behaviour.
/// </summary>
public class GameObjectListPlaceholder_Unused_Guard {
}
