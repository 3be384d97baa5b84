/*
 * Declares a single callback that accepts an integer progress value.
 */
namespace LibActivationClient
{
    public interface IProgressReporter
    {
        void setProgress(int percentFinished);
    }
}
