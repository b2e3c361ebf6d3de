/*
 * Lists the installed font families a picker can offer, leaving out symbol fonts and any family
 * whose typefaces fail when probed. ItemsCore scans the system fonts once through IsValidFamily
 * and keeps the result in a static cache. Items gives each caller its own copy of that cached
 * list.
 */
namespace DocumentPrint
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Controls;
    using System.Windows.Media;

    public class FontFamilies
    {
        /// <summary>
        /// This is null until ItemsCore first runs and is never replaced afterwards, so fonts
        /// installed later are not picked up.
        /// </summary>
        private static ObservableCollection<FontFamily> cachedFamilies;

        protected static ObservableCollection<FontFamily> ItemsCore
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (cachedFamilies == null)
                {
                    cachedFamilies = new ObservableCollection<FontFamily>();
                    foreach (FontFamily family in Fonts.SystemFontFamilies)
                    {
                        if (IsValidFamily(family))
                        {
                            cachedFamilies.Add(family);
                            continue;
                        }
                    }
                }
                return cachedFamilies;
            }
        }

        /// <summary>
        /// A family passes only if none of its typefaces is a symbol font and none throws while
        /// being probed. Typefaces without a glyph typeface are skipped, so a family with no usable
        /// typefaces still passes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsValidFamily(FontFamily fam)
        {
            GlyphTypeface face = null;
            foreach (Typeface typeface in fam.GetTypefaces())
            {
                face = null;
                try
                {
                    if (!typeface.TryGetGlyphTypeface(out face))
                    {
                        continue;
                    }
                    if (face.Symbol)
                    {
                        return false;
                    }
                    continue;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        public virtual ObservableCollection<FontFamily> Items
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Each call builds a new collection, so callers can add, remove or reorder entries
                // without changing the shared cache.
                ObservableCollection<FontFamily> collection = new ObservableCollection<FontFamily>();
                foreach (FontFamily family in ItemsCore)
                {
                    collection.Add(family);
                }
                return collection;
            }
        }
    }
}
