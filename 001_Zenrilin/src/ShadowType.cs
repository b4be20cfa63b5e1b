/// <summary>
/// Choices for which Y coordinate a shadow follows: start, target or entity.
/// </summary>
public enum ShadowType
{
	lookStartY,
	lookTargetY,
	lookEntityY
}
