/*
 * Pairs a value with display text. Equality and hash code depend only on Info, so two wrappers
 * with the same Info but different Text count as equal.
 */
using System;

namespace MiviNor.MobilePresenters
{
    public class WrapperWithText<T>
    {
        public T Info { get; set; }

        public string Text { get; set; }


        public override bool Equals(object obj)
        {
            if (obj is WrapperWithText<T>)
            {
                return object.Equals(Info, (obj as WrapperWithText<T>).Info);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null Info hashes to 0, consistent with Equals treating two null Infos as equal.
            if (Info != null)
            {
                return Info.GetHashCode();
            }
            return 0;
        }

    }
}
