namespace CybeRix.Controls
{
    // Mimic C++ Interface
    public interface IPipeBody
    {
        /// <summary>
        /// Called when a connection point of this pipe changes, passing that node.
        /// </summary>
        void OnNodeChanged(PipeNode p);
    }
}
