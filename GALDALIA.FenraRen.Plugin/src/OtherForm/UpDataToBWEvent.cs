namespace GALDALIA.FenraRen.Plugin.OtherForm
{
    /// <summary>
    /// The default for flag applies whenever callers invoke through this delegate type.
    /// </summary>
    public delegate bool UpDataToBWHandler(string invoice, bool flag = false);

    public delegate void ValueEventHandler(int value);
}
