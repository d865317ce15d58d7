// Stand-in for NodeCanvas's ITaskSystem: what owns and runs a task, such as a graph.
namespace NodeCanvas.Framework
{
    public interface ITaskSystem
    {
    }
}
