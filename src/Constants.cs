public class Constants {
	// Food still to eat, indexed [episode-1, level-1]. The player's script fills it at Start.
	public static int[,] totalFoodPerLevel;
}
