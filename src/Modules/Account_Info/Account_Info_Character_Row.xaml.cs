/*
 * Displays one character as a row: the constructor only stores the values, and the Loaded handler
 * later fills the translated level caption, the race and class icons, the name and the level text.
 * The race icon table is picked by gender, 0 choosing the male set and any other value the female
 * set. pGuid and pRealmId stay public so code holding the row can read which character and realm
 * it stands for.
 */
using EvtaVel.Library;
using EvtaVel.Properties;
using EvtaVel.Translator;
using System;
using System.Windows;
using System.Windows.Controls;
using static EvtaVel.Translator.TranslatorMgr;

namespace EvtaVel.Modules.Account_Info
{
    public partial class Account_Info_Character_Row : UserControl
    {
        TranslatorMgr _translator;
        public int pGuid;
        private int pRace;
        private int pClass;
        private string pName;
        private int pLevel;
        private int pGender;
        public int pRealmId;

        /// <summary>
        /// Only keeps the values; nothing is shown until the control raises Loaded.
        /// </summary>
        public Account_Info_Character_Row(int m_guid, int m_race, int m_class, string m_name, int m_level, int m_gender, int m_realm_id)
        {
            InitializeComponent();
            this.pGuid = m_guid;
            this.pRace = m_race;
            this.pClass = m_class;
            this.pName = m_name;
            this.pLevel = m_level;
            this.pGender = m_gender;
            this.pRealmId = m_realm_id;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TranslateWpfFields();

            // Get Imgs
            Extensions.SetImageBrushSource(this.raceHolder, this.pGender == 0 ? Definitions.PlayerMaleRaceIcons[this.pRace] : Definitions.PlayerFemaleRaceIcons[this.pRace], UriKind.Relative);
            // pRace and pClass are used directly as keys into the Definitions icon tables, so both
            // must have entries there; the name and level are written only after both lookups.
            Extensions.SetImageBrushSource(this.classHolder, Definitions.PlayerClassIcons[this.pClass], UriKind.Relative);

            // Set values.
            this.charNameHolder.Text = this.pName;
            this.levelHolder.Text = this.pLevel.ToString();
        }

        /// <summary>
        /// A new translator is built on every load from the culture named in the InterfaceLang
        /// setting, so a changed setting takes effect when the row loads again; only the level
        /// caption is translated here.
        /// </summary>
        private void TranslateWpfFields()
        {
            // Set buttons and so on
            _translator = new TranslatorMgr(new System.Globalization.CultureInfo(Properties.Settings.Default.InterfaceLang));
            this.levelTitle.Text = _translator.GetTranslate(TranslateIds.CHARACTER_LIST_LEVEL);
        }
    }
}
