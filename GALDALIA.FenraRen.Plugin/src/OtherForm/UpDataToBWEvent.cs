namespace GALDALIA.FenraRen.Plugin.OtherForm
{
    /// <summary>
    /// The default for isManual applies whenever callers invoke through this delegate type.
    /// </summary>
    public delegate bool UpDataToBWHandler(string invoice, bool isManual = false);

    public delegate void ValueEventHandler(int value);
}
