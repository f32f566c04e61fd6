// Stands in for XNA 3.1's Effect.Begin()/End(), EffectPass.Begin()/End() and
// Effect.CommitChanges(). MonoGame applies a pass with EffectPass.Apply(): pass.Begin() applies it
// and remembers it, CommitChanges() applies again the pass begun last if it belongs to the effect,
// so parameters set inside the pass reach the shader. The others do nothing.
namespace Microsoft.Xna.Framework.Graphics
{
    public static class EffectBeginEndExtensions
    {
        [System.ThreadStatic]
        private static EffectPass passBegunLast;

        extension(Effect effect)
        {
            public void Begin()
            {
            }

            public void End()
            {
            }

            public void CommitChanges()
            {
                if (passBegunLast == null)
                    return;
                foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                {
                    if (pass == passBegunLast)
                    {
                        pass.Apply();
                        return;
                    }
                }
            }
        }

        extension(EffectPass pass)
        {
            public void Begin()
            {
                passBegunLast = pass;
                pass.Apply();
            }

            public void End()
            {
            }
        }
    }
}
