// Stand-in. The program scrambles its license serial and the activation server's answer with a
// scheme of its own, which is hidden and is not reproduced here. Both calls fail, so no activation
// can pass through them: the license check stays in force.
using System;

namespace TaggerLibCSharp
{
    public static class scr3
    {
        public static string scramble3(string s)
        {
            throw new NotSupportedException("The license scrambling is not part of this build.");
        }

        public static string unscramble3(string s)
        {
            throw new NotSupportedException("The license scrambling is not part of this build.");
        }
    }
}
