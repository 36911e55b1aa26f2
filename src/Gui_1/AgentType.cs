using System;

namespace Gui_1
{
    /// <summary>
    /// Type of Agent which is to be loaded.
    /// </summary>
    public enum AgentType
    {
        /// <summary>
        /// The order fixes each value's underlying int, starting at Voice = 0.
        /// </summary>
        Voice,
        MSAgent,
        Haptek,
        XFace,
        Greta
    } ;

}
