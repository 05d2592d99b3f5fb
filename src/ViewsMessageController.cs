using UnityEngine;
#region Using Declarations

#endregion
/// <summary>
/// 监听消息类
/// </summary>
public class ViewsMessageController : EventObserver
{
	#region Public Methods
	/// <summary>
	/// Opens views in response to global UI events.
	/// </summary>
	public ViewsMessageController()
	{

	}

	/// <summary>
	/// Must be called once to hook up; the constructor does not subscribe.
	/// </summary>
	public void SubscribeEvents()
	{
        EventSystem eventSystem    = Singleton<EventSystem>.GetSingleton();
		eventSystem.SubscribeEvent(EventNameList.ResultOpen,this);
		eventSystem.SubscribeEvent(EventNameList.ViewReportOpen,this);
        eventSystem.SubscribeEvent(EventNameList.ShowLoading,this);
		eventSystem.SubscribeEvent(EventNameList.ViewSelectLevelUIOpen,this);
    }

    public void HandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
				case EventNameList.ResultOpen:         
					// The view is opened first and only then given data; the module must exist
					// before SetData is called on it.
					Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);
					// A payload of any other type arrives as null through the "as" cast.
					Singleton<ViewModuleManager>.GetSingleton().GetViewModule<GameNewStartViewModule>(ViewNames.GAME_START_VIEW).SetData(eventObject.m_eventObject as GameStartData);
					break;
				case EventNameList.ViewReportOpen:
					Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.REPORT_VIEW);
					Singleton<ViewModuleManager>.GetSingleton().GetViewModule<ReportViewModule>(ViewNames.REPORT_VIEW).SetData(eventObject.m_eventObject as ReportData);
					break;
              	case EventNameList.ShowLoading:
                Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.LOADING_VIEW);
				break;
				case EventNameList.ViewSelectLevelUIOpen:
				Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.SELECT_VIEW);
				break;

            default:
                break;
        }
    }
	#endregion
}
