namespace Sage.Business.Reporting.Events
{ 
    ///<summary>
    ///EventHanlder used to raise the event in the view model.  We went with an Event approach
    ///to preserve the MVVM pattern in regards to the view model not knowing about the view.
    ///</summary>
    public delegate void CloseViewEventHandler(object sender, CloseViewEventHandlerArgs args);
}
