namespace TALDANEX.TALDANEXClient.UIHelper
{
    /// <summary>
    /// Delegates that forms hand to Invoke to run a result on the UI thread.
    /// </summary>
    public delegate void MarshallThisFunc();
    public delegate void MarshallThisFuncString(string message);
    public delegate void MarshallThisFuncStringInt(string message, int result);
    public delegate void MarshallThisFuncIntInt(int first, int second);
    public delegate void MarshallThisFuncFailureInfo(FailureInfo failureInfo);
}
