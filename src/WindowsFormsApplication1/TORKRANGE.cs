/*
 * Holds two public doubles, hi and lo; nothing keeps lo below hi.
 */
namespace WindowsFormsApplication1
{
    public class TORKRANGE
    {
        public double hi;
        public double lo;
    }
}
