/*
 * Enumerates a pipe's direction as undefined, incoming or outgoing.
 */
namespace CybeRix.Controls
{
    public enum PIPE_DIR
    {
        /// <summary>
        /// UNDEFINE is zero, the default for any unassigned PIPE_DIR.
        /// </summary>
        UNDEFINE = 0, IN = 1, OUT =2
    }

   
}
