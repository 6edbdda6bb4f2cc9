using System.IO;

namespace PririLix.Host
{
    public class Commands
    {
        readonly TextWriter output;
        public Commands(TextWriter output) { this.output = output; }
        public void Execute(string line) { }
    }
}
