using System;

namespace ObtaTor
{
    /// <summary>
    /// One entry of inapps.json (see InAppData). No field of it is read.
    /// </summary>
    [Serializable]
    public class InAppItem
    {
    }
}
