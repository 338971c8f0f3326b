using System;

namespace GALDALIA.FenraRen.Plugin.Model
{
  public  class HeadMessage
    {
      public string uniqueCode { get; set; }
      /// <summary>
      /// Nullable, although GetHeadTable always fills it or throws.
      /// </summary>
      public DateTime? UpTime { get; set; }
    }
}
