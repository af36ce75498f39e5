/*
 * Selects plane detection; HorizontalAndVertical is 3, equal to Horizontal (1) | Vertical (2).
 */
namespace RalsaZa
{
	public enum PlaneFindingModeType
	{
		Disabled = 0,
		Horizontal =1,
		Vertical = 2,
		HorizontalAndVertical = 3,
	}
}
