/// <summary>
/// Points for a right answer: basePoints, plus a time bonus that is whole up to bonus_time_init
/// seconds and falls to none at bonus_time_finish.
/// </summary>
public class Point
{
	public const int basePoints = 100;
	public const int bonusPoints = 100;

	public static float bonus_time_init;
	public static float bonus_time_finish;

	public static int getPoints(int seconds)
	{
		if (seconds <= bonus_time_init)
			return basePoints + bonusPoints;
		if (seconds >= bonus_time_finish)
			return basePoints;
		return basePoints + (int)(bonusPoints * (bonus_time_finish - seconds) / (bonus_time_finish - bonus_time_init));
	}
}
