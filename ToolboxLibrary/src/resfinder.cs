/*
 * Declares an internal class with only an empty parameterless constructor.
 */
using System.Resources;

namespace ToolboxLibrary
{
    class resfinder
    {
        public resfinder()
        {
        }
    }
}
