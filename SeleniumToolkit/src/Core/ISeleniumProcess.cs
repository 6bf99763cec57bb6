/*
 * Contract for a server process that can be started, stopped and probed.
 */
namespace SeleniumToolkit.Core
{
    public interface ISeleniumProcess
    {
        void Start();
        void Stop();
        bool Running { get; }
    }
}
