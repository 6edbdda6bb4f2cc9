/// <summary>
/// Control scheme of the player's robot: none, hangar, or one of the two fight modes.
/// </summary>
public enum ControlMode
{
    None,
    Hangar,
    Fight1,
    Fight2
}
