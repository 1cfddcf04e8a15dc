public class Global
{
    public static GameData data = new GameData();
    public static bool update_wing;
    public static bool Game;
    public static bool ControlIsAvtive;
    // which swipe GuideMenu shows: 1 up, 2 down, 3 left, 4 right
    public static int direction = 1;
}
