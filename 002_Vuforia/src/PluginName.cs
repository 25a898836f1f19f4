/// <summary>
/// Names the native calls: show a message, request camera permission, add a calendar event.
/// </summary>
public enum PluginName
{
	SHOW_MESSAGE,
	REQUEST_CAMERA_PERMISSION,
	INSERT_EVENT_TO_CALENDAR
};
