// Stand-in for the Google Analytics V3 plugin: only the type of GameGUI's field; nothing is called on it.
public class GoogleAnalyticsV3
{
}
