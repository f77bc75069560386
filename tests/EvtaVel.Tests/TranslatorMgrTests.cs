/*
 * Tests how TranslatorMgr picks a language column from a CultureInfo and how it looks texts up in
 * translateTable.
 */
using System.Globalization;
using EvtaVel.Translator;

namespace EvtaVel.Tests
{
    public class TranslatorMgrTests
    {
        /// <summary>
        /// Each listed culture maps to its own column, and it-IT, which has no column of its own,
        /// maps to English.
        /// </summary>
        [Theory]
        [InlineData("en-US", TranslatorMgr.CultureType.LANG_EN)]
        [InlineData("fr-FR", TranslatorMgr.CultureType.LANG_FR)]
        [InlineData("es-ES", TranslatorMgr.CultureType.LANG_ES)]
        [InlineData("de-DE", TranslatorMgr.CultureType.LANG_DE)]
        [InlineData("ru-RU", TranslatorMgr.CultureType.LANG_RU)]
        [InlineData("pt-PT", TranslatorMgr.CultureType.LANG_PT)]
        [InlineData("pl-PL", TranslatorMgr.CultureType.LANG_PL)]
        [InlineData("sr-SR", TranslatorMgr.CultureType.LANG_SR)]
        [InlineData("it-IT", TranslatorMgr.CultureType.LANG_EN)]
        public void PicksTheColumnOfTheSavedLanguage(string locale, TranslatorMgr.CultureType expected)
        {
            TranslatorMgr translator = new TranslatorMgr(new CultureInfo(locale));

            Assert.Equal(expected, translator._currentCulture);
            // The PLAY text from GetTranslate must be the table cell in the chosen column.
            Assert.Equal(TranslatorMgr.translateTable[(int)TranslatorMgr.TranslateIds.PLAY, (int)expected], translator.GetTranslate(TranslatorMgr.TranslateIds.PLAY));
        }

        [Fact]
        public void AccountPageLabelsKeepTheirOwnText()
        {
            TranslatorMgr translator = new TranslatorMgr(new CultureInfo("es-ES"));

            // With Spanish chosen, these two ids still give these exact texts.
            Assert.Equal("UNSTUCK", translator.GetTranslate(TranslatorMgr.TranslateIds.UNSTUCK));
            Assert.Equal("NEVER", translator.GetTranslate(TranslatorMgr.TranslateIds.NEVER));
        }

        [Fact]
        public void OutOfRangeIdGivesTheMarker()
        {
            TranslatorMgr translator = new TranslatorMgr(new CultureInfo("fr-FR"));

            // MAX_TRANSLATE gives this marker text instead of a table entry.
            Assert.Equal("Error : MAX_TRANSLATE", translator.GetTranslate(TranslatorMgr.TranslateIds.MAX_TRANSLATE));
        }
    }
}
