/*
 * Maps a UI text identifier and a chosen language to a fixed display string for the launcher,
 * using one static two-dimensional table whose rows follow TranslateIds and whose columns follow
 * CultureType. The constructor reads the two-letter language code of a CultureInfo once and stores
 * the matching column in _currentCulture, falling back to English for any code it does not list.
 * GetTranslate then reads the cell at the id's row and that stored column, and GetCurrentCulture
 * turns the stored column back into a culture-name string. Every instance shares the same table,
 * and each instance holds only its own column choice, so instances built from different cultures
 * read the same rows through different columns.
 */
using System;
using System.Windows;
using static System.Net.Mime.MediaTypeNames;

namespace EvtaVel.Translator
{
    /// <summary>
    /// The only per-instance state is _currentCulture. translateTable is static and public, so
    /// assigning a cell through it changes the text that every instance returns. To switch
    /// language, build a new instance from another CultureInfo or assign _currentCulture directly.
    /// Nothing here reads the system culture again after construction.
    /// </summary>
    public class TranslatorMgr


    {
        // Culture type of the launcher
        public enum CultureType
        {
            /// <summary>
            /// Each CultureType value is used directly as the second index of translateTable, so
            /// this order must match the column order in the table's header comment: English,
            /// French, Spanish, German, Russian, Portuguese, Polish, Serbian. LANG_EN is pinned to
            /// 0 so that it names the first column, and each later member counts up by one. That
            /// ends at LANG_SR = 7, which matches the eight cells in every row.
            /// </summary>
            LANG_EN = 0,
            /// <summary>
            /// Value 1, the second cell of each row. For example, ONLINE (row 2) read with LANG_FR
            /// gives translateTable[2, 1], which is "En ligne".
            /// </summary>
            LANG_FR,
            /// <summary>
            /// Value 2, the column headed CASTILLAN. The constructor selects it for every culture
            /// whose two-letter code is es, whatever the region.
            /// </summary>
            LANG_ES,
            /// <summary>
            /// Value 3. WELCOME (row 13) read through this column gives "Willkommen".
            /// </summary>
            LANG_DE,
            /// <summary>
            /// Value 4. Several cells in this column hold the same text as the English column, for
            /// example PLAY, ONLINE and UPDATING, so selecting it leaves those labels in English.
            /// </summary>
            LANG_RU,
            /// <summary>
            /// Value 5, the column headed PORTUGUEES BR. GetCurrentCulture has no case for this
            /// value and returns its default string.
            /// </summary>
            LANG_PT,
            /// <summary>
            /// Value 6. GetCurrentCulture also takes its default branch for this value.
            /// </summary>
            LANG_PL,
            /// <summary>
            /// Value 7, the last column, whose cells are written in Latin letters.
            /// GetCurrentCulture takes its default branch for this value too. Adding a language
            /// after it needs a new member here, a ninth cell in every row of translateTable, and a
            /// case in the constructor. The compiler rejects a rectangular array initializer whose
            /// rows differ in length, so a forgotten cell breaks the build rather than a lookup.
            /// </summary>
            LANG_SR
        }

        // TranslateIds
        public enum TranslateIds
        {
            /// <summary>
            /// Each TranslateIds value is a zero-based row index into translateTable, so PLAY = 0
            /// selects the first row and each later member selects the next row. Add a new text as
            /// a member at the same position as its new row, and before MAX_TRANSLATE. A member
            /// added without a row, or a row without a member, shifts every later id onto its
            /// neighbour's text.
            /// </summary>
            PLAY = 0,
            /// <summary>
            /// Row 1, a message telling the user to close another launcher before the game can
            /// start. Every column carries its own sentence.
            /// </summary>
            ERROR_BATTLENET,
            /// <summary>
            /// Row 2, one of the two server-state words; OFFLINE on the next row is the other.
            /// </summary>
            ONLINE,
            /// <summary>
            /// Row 3. The French and Spanish cells differ from English; several of the other
            /// columns repeat the English word.
            /// </summary>
            OFFLINE,
            /// <summary>
            /// Row 4, an upper-case status word. UPDATE_BUTTON (row 113) is a separate row, so the
            /// status text and the button label can be changed independently.
            /// </summary>
            UPDATING,
            /// <summary>
            /// Row 5. Every cell of this row contains the placeholders {0}, {1} and {2}, so the
            /// text is a composite format string. GetTranslate returns it unformatted, and the
            /// caller has to pass three arguments to String.Format, which in the English text are a
            /// name, a percentage and a number of megabytes. Supplying fewer than three arguments
            /// makes String.Format throw FormatException.
            /// </summary>
            DOWNLOAD_STATUS,
            /// <summary>
            /// Row 6. REGISTER_BUTTON (row 58) holds a second register label, and the two rows
            /// differ in several columns. The wording a user sees therefore depends on which of the
            /// two ids a screen asks for.
            /// </summary>
            REGISTER,
            FORUM,
            /// <summary>
            /// Row 8, a field caption for the e-mail address. The Russian and Polish cells use a
            /// different word order from English.
            /// </summary>
            EMAIL,
            /// <summary>
            /// Row 9, the password field caption.
            /// </summary>
            PASSWORD,
            /// <summary>
            /// Row 10, a label for reloading data.
            /// </summary>
            REFRESH,
            /// <summary>
            /// Row 11. Its cells hold a message about a failure while loading the language.
            /// </summary>
            ERROR_200,
            /// <summary>
            /// Row 12, shown where a value cannot be obtained.
            /// </summary>
            UNAVAILABLE,
            /// <summary>
            /// Row 13, a single greeting word. WELCOME_TEXT on the next row holds the longer
            /// greeting sentence.
            /// </summary>
            WELCOME,
            WELCOME_TEXT,
            /// <summary>
            /// Row 15, an upper-case one-word prompt to wait.
            /// </summary>
            WAIT,
            /// <summary>
            /// Row 16. Its cells state a 100 GB requirement as fixed text, the same amount that
            /// ERROR_INSUFFISANT_SPACE (row 115) states. No number is substituted into either row,
            /// so changing the required size means editing both rows in every column.
            /// </summary>
            TEXT_INSTALL,
            /// <summary>
            /// Row 17, a short progress line for downloading the required files.
            /// </summary>
            DOWNLOAD_GAME,
            /// <summary>
            /// Row 18, the longer form of DOWNLOAD_GAME. It says the game starts by itself once the
            /// download ends.
            /// </summary>
            DOWNLOAD_GAME_LONG,
            /// <summary>
            /// Row 19, shown when the game process is already running.
            /// </summary>
            ERROR_GAME_ALREADY_RUNNING,
            /// <summary>
            /// Row 20, a request to close the game and try again.
            /// </summary>
            ERROR_GAME_START,
            /// <summary>
            /// Row 21, a progress line for a game update.
            /// </summary>
            UPDATING_GAME,
            /// <summary>
            /// Row 22, a progress line for file extraction.
            /// </summary>
            EXTRACTING,
            /// <summary>
            /// Row 23, a long message shown while the game is starting.
            /// </summary>
            START_GAME,
            /// <summary>
            /// Row 24, the update-finished message.
            /// </summary>
            UPDATE_COMPLETED,
            /// <summary>
            /// Row 25, a caption for the vote count. The German, Polish and Serbian cells use their
            /// own wording.
            /// </summary>
            VOTE_NUMBER,
            /// <summary>
            /// Row 26. All eight cells hold the same word, so the selected language never changes
            /// this label.
            /// </summary>
            STORE_NUMER,
            /// <summary>
            /// Row 27, an upper-case section title.
            /// </summary>
            ACCOUNT_MANAGEMENT,
            SHOP,
            /// <summary>
            /// Row 29, a caption ending in a colon. The French cell writes a space before the
            /// colon.
            /// </summary>
            SERVER_STATUS,
            /// <summary>
            /// Row 30, an upper-case section title for the launcher settings.
            /// </summary>
            LAUNCHER_SETTINGS,
            SAVE,
            /// <summary>
            /// Row 32, a longer hint about saving the login details for automatic sign-in.
            /// </summary>
            SAVE_PASSWORD,
            /// <summary>
            /// Row 33, a label for the repair action.
            /// </summary>
            REPAIR_GAME,
            /// <summary>
            /// Row 34. GAME_MORE_REINSTALL_GAME_TITLE (row 106) carries the same English text but a
            /// shorter French cell. Its remaining cells stay English, while this row is translated
            /// in every column.
            /// </summary>
            REINSTALL_GAME,
            /// <summary>
            /// Row 35. GAME_MORE_CHANGE_FOLDER_TITLE (row 105) has the same English text and a
            /// different French wording. In this row the Spanish cell is still English.
            /// </summary>
            CHANGE_GAME_FOLDER,
            /// <summary>
            /// Row 36, a success message for saving data.
            /// </summary>
            DATA_SAVED,
            /// <summary>
            /// Row 37, the failure counterpart of DATA_SAVED.
            /// </summary>
            DATA_NOT_SAVED,
            /// <summary>
            /// Row 38, a yes-or-no confirmation question before reinstalling.
            /// </summary>
            REINSTALL_GAME_CONFIRM,
            /// <summary>
            /// Row 39. It combines the saved message with the instruction found alone in
            /// DATA_NOT_SAVED_CLICK_PLAY. Each language's cell names the play button using that
            /// language's PLAY word from row 0.
            /// </summary>
            DATA_SAVED_CLICK_PLAY,
            /// <summary>
            /// Row 40. Despite the member name, its text only asks the user to press play and does
            /// not mention saving.
            /// </summary>
            DATA_NOT_SAVED_CLICK_PLAY,
            /// <summary>
            /// Row 41, shown before files are downloaded and installed.
            /// </summary>
            PREPARE_INSTALL,
            /// <summary>
            /// Row 42, shown before a complete game download starts.
            /// </summary>
            PREPARE_FULL_DOWNLOAD,
            /// <summary>
            /// Row 43, a generic downloading-files progress line.
            /// </summary>
            FULL_DOWNLOAD,
            /// <summary>
            /// Row 44, one of two install choices; MINIMAL_CLIENT on the next row is the other.
            /// </summary>
            FULL_CLIENT,
            /// <summary>
            /// Row 45, the smaller install choice. This is the last row whose non-French columns
            /// are translated.
            /// </summary>
            MINIMAL_CLIENT,
            /// <summary>
            /// Row 46. From this row to the last, every Spanish, German, Russian, Portuguese,
            /// Polish and Serbian cell repeats the English text, and only the French cell differs,
            /// when it differs at all. Under those six columns these labels therefore appear in
            /// English.
            /// </summary>
            HOME,
            ACCOUNT,
            /// <summary>
            /// Row 48. All eight cells hold the same word.
            /// </summary>
            VOTE,
            /// <summary>
            /// Row 49. All eight cells hold the same word.
            /// </summary>
            ADDONS,
            /// <summary>
            /// Row 50. The French cell uses a different word; the others are English.
            /// </summary>
            LADDERBOARD,
            FAQ,
            /// <summary>
            /// Row 52. French uses its own word here.
            /// </summary>
            NEWS,
            EVENTS,
            DISCORD,
            CHANGELOG,
            /// <summary>
            /// Row 56, the caption of a remember-me check box.
            /// </summary>
            LOGIN_CHECKBOX,
            /// <summary>
            /// Row 57, an upper-case login button label.
            /// </summary>
            LOGIN_BUTTON,
            REGISTER_BUTTON,
            /// <summary>
            /// Row 59. Each cell begins with a non-ASCII symbol character followed by a space, so
            /// the control that shows it needs a font able to draw that symbol.
            /// </summary>
            HOME_LINK,
            /// <summary>
            /// Row 60, a caption for the user name.
            /// </summary>
            USERNAME_TITLE,
            /// <summary>
            /// Row 61. CHARACTER_UNSTUCK_TITLE (row 71) holds exactly the same text in every
            /// column.
            /// </summary>
            UNSTUCK_TITLE,
            /// <summary>
            /// Row 62, an upper-case button label for the unstuck action.
            /// </summary>
            UNSTUCK,
            /// <summary>
            /// Row 63, the caption for the last login time. NEVER (row 73) is a separate row.
            /// </summary>
            LAST_LOGIN_TITLE,
            LAST_IP_TITLE,
            /// <summary>
            /// Row 65, the caption for the account status.
            /// </summary>
            ACCOUNT_STATUS_TITLE,
            CHARACTERS_TITLE,
            /// <summary>
            /// Row 67. SHOP_ARTICLE_SELECT_CHAR (row 120) holds the identical text in every column,
            /// so the two can be edited separately.
            /// </summary>
            SELECT_CHARACTER,
            /// <summary>
            /// Row 68, shown when the account has no characters.
            /// </summary>
            NO_CHARACTER,
            /// <summary>
            /// Row 69, a confirmation that the unstuck action succeeded.
            /// </summary>
            CHARACTER_UNSTUCK,
            /// <summary>
            /// Row 70. The text stops after the verb with no trailing space or question mark, so
            /// anything appended to it needs its own leading space and punctuation.
            /// </summary>
            CHARACTER_UNSTUCK_QUESTION,
            CHARACTER_UNSTUCK_TITLE,
            /// <summary>
            /// Row 72, the failure counterpart of CHARACTER_UNSTUCK.
            /// </summary>
            CHARACTER_UNSTUCK_FAILED,
            /// <summary>
            /// Row 73, an upper-case word for a value that never happened.
            /// </summary>
            NEVER,
            /// <summary>
            /// Row 74. Each cell opens a parenthesis, does not close it, and has no trailing space,
            /// so a caller joining a number to it supplies the space and the closing parenthesis.
            /// </summary>
            CHARACTER_LIST_LEVEL,
            /// <summary>
            /// Row 75, an upper-case title for the vote section.
            /// </summary>
            VOTE_TITLE,
            /// <summary>
            /// Row 76. It ends with a colon and no trailing space, and the French cell writes a
            /// space before the colon.
            /// </summary>
            COOLDOWN_TITLE,
            /// <summary>
            /// Row 77, a caption ending in a colon.
            /// </summary>
            POINTS_REWARD,
            /// <summary>
            /// Row 78, the upper-case word for a finished cooldown.
            /// </summary>
            COOLDOWN_READY,
            VOTE_FOR_SITE,
            /// <summary>
            /// Row 80, the message shown when a vote is refused.
            /// </summary>
            VOTE_ERROR,
            VOTE_BUTTON,
            /// <summary>
            /// Row 82. Rows 82 to 85 hold the captions and the remove button for an addon entry,
            /// and each caption ends with a colon.
            /// </summary>
            ADDON_AUTHOR_TITLE,
            ADDON_VERSION_TITLE,
            ADDON_SIZE_TITLE,
            /// <summary>
            /// Row 85, an upper-case button label.
            /// </summary>
            ADDON_REMOVE_BUTTON,
            /// <summary>
            /// Row 86. It is the title of the ranking list, and rows 87 to 91 are its column
            /// headings.
            /// </summary>
            LADDERBOARD_TITLE,
            LADDERBOARD_NAME_TITLE,
            LADDERBOARD_RACE_TITLE,
            LADDERBOARD_CLASS_TITLE,
            LADDERBOARD_LEVEL_TITLE,
            /// <summary>
            /// Row 91, the game time heading. Rows 92 to 94 hold the lower-case unit words.
            /// </summary>
            LADDERBOARD_GAME_TIME_TITLE,
            /// <summary>
            /// Row 92, a plural unit word in lower case.
            /// </summary>
            LADDERBOARD_DAYS,
            LADDERBOARD_HOURS,
            /// <summary>
            /// Row 94. All eight cells hold the same word.
            /// </summary>
            LADDERBOARD_MINUTES,
            /// <summary>
            /// Row 95. Rows 95 to 97 are upper-case headings for member and channel counts.
            /// </summary>
            DISCORD_MEMBERS_TITLE,
            DISCORD_CHANNELS_TITLE,
            DISCORD_MEMBERS_ONLINE_TITLE,
            /// <summary>
            /// Row 98. Its cells hold a loading message rather than a heading word.
            /// </summary>
            DISCORD_SERVER_NAME_TITLE,
            /// <summary>
            /// Row 99, an upper-case heading. Rows 99 to 111 belong to the options group whose
            /// member names begin with GAME_MORE.
            /// </summary>
            GAME_MORE_LAUNCHER_OPTIONS_TITLE,
            /// <summary>
            /// Row 100, a caption ending in a colon.
            /// </summary>
            GAME_MORE_LANGUAGE_TITLE,
            /// <summary>
            /// Row 101, a caption ending in a colon. GAME_MORE_AUTO_LOGIN_POP_TITLE (row 109) holds
            /// an upper-case form without the colon.
            /// </summary>
            GAME_MORE_AUTO_LOGIN_TITLE,
            /// <summary>
            /// Row 102. The upper-case form of this caption is GAME_MORE_AUTO_CLEAR_CACHE_POP_TITLE
            /// (row 108). The two POP members come in the reverse order of these two captions.
            /// </summary>
            GAME_MORE_AUTO_CLEAR_CACHE_TITLE,
            /// <summary>
            /// Row 103. Unlike its neighbours, this caption has no colon.
            /// </summary>
            GAME_MORE_DISPLAY_LOGS_TITLE,
            GAME_MORE_GAME_OPTIONS_TITLE,
            GAME_MORE_CHANGE_FOLDER_TITLE,
            GAME_MORE_REINSTALL_GAME_TITLE,
            GAME_MORE_SERVER_STATUS_TITLE,
            /// <summary>
            /// Row 108, which holds the upper-case auto clear cache text.
            /// </summary>
            GAME_MORE_AUTO_CLEAR_CACHE_POP_TITLE,
            /// <summary>
            /// Row 109, which holds the upper-case auto login text.
            /// </summary>
            GAME_MORE_AUTO_LOGIN_POP_TITLE,
            /// <summary>
            /// Row 110. The French cell uses the infinitive verb, not an adjective.
            /// </summary>
            GAME_MORE_ENABLED_TITLE,
            /// <summary>
            /// Row 111, the counterpart of GAME_MORE_ENABLED_TITLE.
            /// </summary>
            GAME_MORE_DISABLED_TITLE,
            /// <summary>
            /// Row 112. PLAY (row 0) holds the same English word but is translated in every column,
            /// while this row only translates French.
            /// </summary>
            PLAY_BUTTON,
            /// <summary>
            /// Row 113, the upper-case update button label.
            /// </summary>
            UPDATE_BUTTON,
            /// <summary>
            /// Row 114, the upper-case install button label.
            /// </summary>
            INSTALL_BUTTON,
            /// <summary>
            /// Row 115. Each cell contains "\r\n", a Windows line break, so a multi-line text
            /// control shows the message on two lines.
            /// </summary>
            ERROR_INSUFFISANT_SPACE,
            /// <summary>
            /// Row 116, the message shown after a connection failure.
            /// </summary>
            ERROR_CONNEXION,
            /// <summary>
            /// Row 117, the message shown when the e-mail address or password is rejected.
            /// </summary>
            ERROR_BAD_CREDENTIALS,
            /// <summary>
            /// Row 118. Each cell ends with "\r\n \r\n", so any text appended after it starts two
            /// lines below the caption.
            /// </summary>
            ERROR_PURCHASE_FAILED,
            /// <summary>
            /// Row 119, the upper-case shop heading. SHOP (row 28) is a separate mixed-case label.
            /// </summary>
            SHOP_TITLE,
            SHOP_ARTICLE_SELECT_CHAR,
            /// <summary>
            /// Row 121, a caption with no trailing colon or space.
            /// </summary>
            SHOP_ARTICLE_TOTAL_COST_TITLE,
            SHOP_ARTICLE_PURCHASE_BUTTON,
            /// <summary>
            /// Row 123. Its French cell means close rather than cancel.
            /// </summary>
            SHOP_ARTICLE_CANCEL_BUTTON,
            /// <summary>
            /// Row 124, shown while a shop request is being processed.
            /// </summary>
            SHOP_ARTICLE_PLEASE_WAIT,
            /// <summary>
            /// Row 125, shown while the character list loads.
            /// </summary>
            SHOP_ARTICLE_LOADING_CHAR,
            /// <summary>
            /// Row 126, a generic loading message.
            /// </summary>
            LOADING_PAGE,
            /// <summary>
            /// Row 127, the label for the unfiltered category choice.
            /// </summary>
            ALL_CATEGORIES,
            /// <summary>
            /// Row 128, the last row. The text has no trailing space, and the French cell ends with
            /// a partitive article, so the word placed after it is joined on by the caller with its
            /// own spacing.
            /// </summary>
            BUY_AP,
            /// <summary>
            /// Not a text id. Its value, 129, equals the number of rows in translateTable, and
            /// GetTranslate uses it as the upper bound. It must stay the last member so that its
            /// value keeps counting the rows. A member placed after it gets a larger value, and
            /// GetTranslate returns the error text for that member instead of reading a row.
            /// </summary>
            MAX_TRANSLATE
        }


        /// <summary>
        /// Column index used by GetTranslate. The constructor sets it to LANG_EN, LANG_FR, LANG_ES,
        /// LANG_DE, LANG_RU, LANG_PT, LANG_PL or LANG_SR. It is public, so it can be assigned any CultureType afterwards,
        /// including a number cast to the enum. GetTranslate does not range-check it, so a value
        /// outside 0 to 7 throws IndexOutOfRangeException on every lookup.
        /// </summary>
        public CultureType _currentCulture;


        /// Translation table (WARNING : add culture here)
        public static string[,] translateTable = {
            // ENGLISH                                                       // FRENCH                                                       // CASTILLAN                                                // GERMAN                                                     // RUSSIAN                    // PORTUGUEES BR                     // POLSKI                                          // SERBIAN
            { "PLAY",                                                      "JOUER",                                                      "JUGAR",                                                    "SPIELEN",                                                   "PLAY",                      "JOGAR",                            "GRAJ",                                           "IGRAJTE" },
            { "Please close Battle.net launcher to run the game.",            "Veuillez fermer le launcher Battle.net pour lancer le jeu.",        "Por favor, cierra el lanzador Battle.net para iniciar el juego.",       "Bitte schließe den Battle.net Launcher um das Spiel starten zu können.",  "Please close Battle.net launcher to run the game.","Por favor, feche o launcher do Battle.net para rodar o jogo.", "Prosze zamknąć launcher Battle.net by uruchomić grę.",  "Morate zatvoriti Battle.net launcher da bi pokrenuli igru." },
            { "Online",                                                    "En ligne",                                                     "En línea",                                                 "Online",                                                     "Online",                "Online",                          "Online",                                          "Online" },
            { "Offline",                                                    "Hors-ligne",                                                   "Fuera de linea",                                             "Offline",                                                    "Offline",                 "Offline",                       "Offline",                                          "Offline" },
            { "UPDATING",                                                   "MISE A JOUR",                                               "ACTUALIZANDO",                                               "AKTUALISIEREN",                                               "UPDATING",               "ATUALIZANDO",                     "AKTUALIZOWANIE",                                   "AŽURIRANJE" },
            { "Downloading {0} ({1}%) {2}MB remaining.",   "Téléchargement en cours de {0} ({1}%) {2}MO restants.",   "La carga de {0} ({1}%) {2}MB remaining.",              "Wird heruntergeladen {0} ({1}%) {2}MB übrig.",   "Downloading {0} ({1}%) {2}MB remaining.","Baixando {0} ({1}%) {2}MB restante.", "Pobieranie {0} ({1}%) {2}MB pozostałych.", "Skidanje {0} ({1}%) {2}MB remaining."},
            { "REGISTER",                                               "S'INSCRIRE",                                                        "REGISTRATE",                                               "REGISTRIEREN",                                               "REGISTER",              "REGISTRAR",                     "ZAREJESTRUJ",                                       "REGISTER" },
            { "Forum",                                                    "Forum",                                                       "Foro",                                                    "Forum",                                                     "Forum",                     "Forum",                             "Forum",                                           "Forum" },
            { "Email Address",                                               "Adresse e-mail",                                              "Dirección email",                                             "Email Adresse",                                                "Address email",            "Endereço de email",                "Addres email",                                     "Email adresa" },
            { "Password",                                            "Mot de passe",                                               "Contraseña",                                             "Passwort",                                                     "Password",             "Senha",                         "Password",                                         "Šifra" },
            { "Refresh",                                                      "Actualiser",                                               "Refrescar",                                                 "Aktualisieren",                                                   "Refresh",                "Atualizar",                      "Odśwież",                                          "Osveži" },
            { "A problem has occurred while loading the language",          "Un problème est survenu lors du chargement de la langue",        "Un problema occurrió mientras descargabas el idioma",          "Beim laden der Sprache ist ein Problem aufgetreten",            "A problem has occurred while loading the language",    "Ocorreu um problema ao carregar o idioma",     "Wystąpił problem podczas ładowania języka",        "Desio se problem sa učitavanjem jezika" },
            { "Unavailable",                                     "Indisponible",                                              "No disponible",                                                "Nicht verfügbar",                                                "Unavailable",           "Indisponível",                 "Niedostępne",                                      "Nedostupno" },
            { "Welcome",                                                   "Bienvenue",                                                        "Bienvenido",                                                    "Willkommen",                                                    "Welcome",              "Bem Vindo",                     "Witamy",                                            "Dobrodošli" },
            { "The Synolia team is pleased to welcome you to our service!",      "Toute l'équipe Synolia vous souhaite la bienvenue sur ses services !", "¡El equipo de Synolia está encantado de darles la bienvenida a sus servicios!", "Das Team von Synolia begrüßt dich auf unserem Server!",            "The Synolia team is pleased to welcome you to our service!",  "A equipe de Synolia tem o prazer de recebê-lo em seus serviços!", "Zespół Synolia wita cię z przyjemnością!",      "Synolia timu je drago da vas ugosti na njihovom serveru!" },
            { "WAIT",                                                      "PATIENTEZ",                                                "ESPERA",                                                     "WARTEN",                                                      "WAIT",                "ESPERE",                             "CZEKAJ",                                             "SAČEKAJTE" },
            { "Please choose the installation folder of the game (100GB required).", "Merci de choisir le dossier d'installation du jeu (100GO requis).", "Por favor, elija la carpeta destinataria del juego (100GB necesarios).",  "Bitte wähle den Installationsordner des Spiels (100GB benötigt).",            "Please choose the installation folder of the game (100GB required).",  "Por favor escolha a pasta de instalação do jogo (são necessários 100GB).",  "Wybierz foldery instalacyjny gry (100GB wymagane).",    "Molimo vas izaberite gde želite da instalirate igricu (100GB potrebno)." },
            { "Download of the required files in progress...",      "Téléchargement des fichiers requis en cours..",                  "Descarga de archivos necesarios en progreso...",                   "Das Herunterladen der notwendigen Spieldaten wird durchgeführt...",   "Download of the required files in progress...",        "Baixando os arquivos necessários...",  "Pobieranie wymaganych plików w toku...",           "Skidanje potrebnih fajlova..." },
            { "Downloading essential files, the game will launch automatically at the end of the download. Please wait..",  "Téléchargement des fichiers principaux.. Le jeu se lancera automatiquement une fois le téléchargement terminé.",  "Descargando archivos esenciales, el juego se lanzará automáticamente cuando termine la descarga. Por favor, espera",  "Wichtige Spieldaten werden heruntergeladen. Das Spiel wird automatisch am Ende des Downloads gestartet. Bitte warten...",  "Downloading essential files, the game will launch automatically at the end of the download. Please wait..",   "Baixando arquivos essenciais, o jogo será iniciado automaticamente no final do download. Por favor, espere..",  "Pobieranie niezbędnych plików, gra uruchomi się automatycznie po zakonczeniu pobierania. Proszę czekać..",  "Skidanje neophodnih fajlova, igra ce se automatski upaliti kada se završi skidanje. Molimo vas sačekajte..." },
            { "Your game is already running, it's probably in the process of downloading.",  "Votre jeu est déjà lancé, il est probablement en cours de téléchargement.",  "Tu juego ya está iniciado, probablemente está en proceso de descarga.",  "Dein Spiel ist bereits gestartet, es wird wahrscheinlich gerade heruntergeladen.",   "Your game is already running, it's probably in the process of downloading.", "Seu jogo já está rodando, provavelmente está em processo de download.",  "Gra jest już uruchomiona, prawdopodobnie jest w procesie pobierania.",  "Vaša igra je već upaljena, verovatno je u fazi skidanja." },
            { "Please close your game and try again.",  "Merci de fermer votre jeu et rééssayer.",  "Por favor, cierra el juego e intentalo de nuevo.",  "Versuche das Spiel neu zu starten.",   "Please close your game and try again.", "Por favor, feche seu jogo e tente novamente.",  "Zamknij grę i spróbuj ponownie.",  "Molimo vas da zatvorite igru i pokušate ponovo." },
            { "Game updating in progress... Please wait",  "Mise à jour du jeu en cours... Merci de patienter",  "Actualización del juego en proceso... Por favor, espera",  "Spiel wird aktualisiert... Bitte warten",   "Game updating in progress... Please wait", "Atualização do jogo em andamento... Por favor, aguarde",  "Trwa aktualizacja gry .. Proszę czekać",  "Ažuriranje igre.. Molimo vas sačekajte" },
            { "File extraction in progress...",  "Extraction des fichiers en cours...",  "Extraccion de archivos en proceso...",  "Spieldaten werden entpackt, bitte warten...",   "File extraction in progress...", "Extração dos arquivos em andamento...",  "Trwa wypakowywanie pliku..",  "Ekstraktovanje fajlova.." },
            { "The game is currently launching, this process can take a few minutes, thank you for your patience during this operation!",  "Lancement du jeu en cours, ce processus peut être long, merci de patienter durant l'opération !",  "Lanzando el juego, este proceso puede ser largo , ¡gracias por tu paciencia durante esta operación!",  "Das Spiel wird gerade gestartet. Dieser Vorgang kann einige Minuten dauern...",   "The game is currently launching, this process can take a few minutes, thank you for your patience during this operation!", "Inicialização do jogo em andamento, esse processo pode ser longo, obrigado pela paciência durante esta operação!",  "Gra obecnie się uruchamia, ten proces może potrwać kilka minut, dziękujemy za cierpliwośc podczas tej operacjii!",  "Igra se pali, ovo može malo potrajati , hvala vam na strpljenju u toku učitavanja!" },
            { "Update completed successfully!",  "Mise à jour terminée !",  "¡Actualización completada correctamente!",  "Update erfolgreich abgeschlossen!",   "Update completed successfully!", "Atualização concluída com sucesso!",  "Aktualizacja zakończona powodzeniem",  "Ažuriranje je uspešno završeno!" },
            { "Number of votes",  "Nombre de votes",  "Número de votos",  "Vote Punkte",   "Number of votes", "Número de votos",  "Punktów Głosowania",  "Broj Glasova" },
            { "SynoliaPoints",  "SynoliaPoints",  "SynoliaPoints",  "SynoliaPoints",   "SynoliaPoints", "SynoliaPoints",  "SynoliaPoints",  "SynoliaPoints" },
            { "ACCOUNT MANAGEMENT",  "GESTION DE COMPTE",  "ADMINISTRACIÓN DE CUENTA",  "MEIN ACCOUNT",   "ACCOUNT MANAGEMENT", "CONFIGURAÇÃO DA CONTA",  "ZARZĄDZANIE KONTEM",  "UPRAVLJANJE NALOGOM" },
            { "Shop",  "Boutique",  "Tienda",  "Shop",   "Shop", "Loja",  "Sklep",  "Prodavnica" },
            { "Server Status:",  "Etat des serveurs :",  "Estado del servidor:",  "Server Status:",   "Server Status:", "Status do Servidor:",  "Status Serwera:",  "Server Status:" },
            { "LAUNCHER SETTINGS",  "PARAMETRE DU LAUNCHER",  "AJUSTES DEL LANZADOR",  "LAUNCHER EINSTELLUNGEN",   "LAUNCHER SETTINGS", "CONFIGURAÇÕES DO LAUNCHER",  "USTAWIENIA LAUNCHERA",  "LAUNCHER PODEŠAVANJA" },
            { "Save",  "Sauvegarder",  "Guardar",  "Speichern",   "Save", "Salvar",  "Zapisz",  "Sačuvaj" },
            { "Save your password and login to instantly and automatically log in.",    "Sauvegardez vos identifiants pour vous connecter automatiquement.",    "Guarda tu contraseña y entra instantáneamente.",    "Melde dich an und speicher dein Passwort, um dich automatisch sofort einzuloggen.",   "Save your password and login to instantly and automatically log in.",    "Salve sua senha e faça login instantânea e automaticamente em.", "Wpisz swoje hasło i login a następnie zaloguj by zapamiętać hasło", "Zapamti lozinku i uloguj se odmah i automatski." },
            { "Repair Game",  "Réparer le jeu",  "Reparar el juego",  "Spiel reparieren",   "Repair Game", "Reparar o Jogo",  "Napraw Grę",  "Popravi Igru" },
            { "Reinstall Game",  "Réinstaller le jeu",  "Reinstalar el juego",  "Spiel neu installieren",   "Reinstall Game", "Reinstalar o Jogo",  "Zainstaluj ponownie grę",  "Reinstaliraj Igru" },
            { "Change Game Folder",  "Modifier Dossier Jeu",  "Change Game Folder",  "Spielordner ändern",   "Change Game Folder", "Alterar pasta do jogo",  "Zmień folder gry",  "Promeni folder igre" },
            { "Datas saved successfully!",  "Données sauvegardées avec succès !",  "¡Datos guardados correctamente!",  "Daten erfolgreich gespeichert!",   "Datas saved successfully!", "Dados salvos com sucesso!",  "Dane zapisane pomyślnie!",  "Podaci uspešno sačuvani!" },
            { "Error saving the data, please contact the server staff.",    "Erreur lors de la sauvegarde des données, merci de contacter le staff.",    "Error en el guardado de datos, gracias por contactar al staff.",  "Fehler beim speichern der Daten, wende dich an das Team von Synolia." ,   "Error saving the data, please contact the server staff.","Erro ao salvar os dados, obrigado por entrar em contato com a equipe.","Podczas zapisywania danych wystąpił błąd, skontaktuj się z obsługą serwera.",  "Greška tokom sačuvavanja podataka, hvala vam za kontaktiranje osoblja." },
            { "Do you really want to reinstall the game?",    "Voulez vous vraiment réinstaller le jeu ?",    "Realmente quieres reinstalar el juego?",    "Möchtest du das Spiel wirklich neu installieren?",   "Do you really want to reinstall the game?",    "Você realmente quer reinstalar o jogo?",  "Czy na pewno chcesz ponownie zainstalować grę?",  "Da li ste sigurni da želite da reinstalirate igru?" },
            { "Saved! Please click PLAY on the launcher",    "Sauvegardé ! Merci de cliquer sur JOUER",  "Guardado! Por favor clickea JUGAR en el lanzador",  "Gespeichert! Bitte klick im Launcher auf SPIELEN.",   "Saved! Please click PLAY on the launcher",   "Salvo! Por favor, clique em JOGAR no Launcher",  "Zapisano! Kliknij GRAJ na launcherze",  "Sačuvano! Molimo vas kliknite IGRAJTE na launcher-u" },
            { "Please click PLAY on the launcher",           "Merci de cliquer sur JOUER",                                 "Porfavor clickea jugar en el lanzador",                "Bitte klick im Launcher auf SPIELEN.",                 "Please click PLAY on the launcher",          "Por favor, clique em JOGAR no launcher"           , "Kliknij GRAJ na launcherze", "Molimo vas kliknite IGRAJTE na launcher-u"},
            { "Preparing to download and install files...",    "Préparation au téléchargement et à l'installation des fichiers en cours...",    "Preparando para descargar e instalar archivos...",  "Runterladen der notwendigen Spieldaten läuft...",   "Preparing to download and install files...",    "Preparando para baixar e instalar arquivos...",  "Przygotowywanie do pobierania i instalacji plików...",  "Spremanje za skidanje i instaliranje fajlova..." },
            { "Preparation for the complete download of the game...",  "Préparation au téléchargement complet du jeu en cours...",     "Preparando para la descarga completa del juego...",                 "Vorbereitung für den vollständigen Download des Spiels...",               "Preparation for the complete download of the game...",         "Preparação para o download completo do jogo...",    "Przygotowanie do pełnego pobrania gry...",    "Spremanje za skidanje cele igre..." },
            { "Downloading files...",                          "Téléchargement des fichiers en cours...",                                      "Descargando archivos...",                                           "Spieldaten herunterladen...",                                             "Downloading files...",                                         "Baixando arquivos...",                               "Pobieranie plików...",                        "Skidanje fajlova..." },
            { "Full Client",                                                  "Client Complet",                                 "Cliente Completo",                               "Vollständiger Download",                                        "Full Client",                    "Cliente Completo",                "Pełny klient",                     "Full Client" },
            { "Minimal Client",                                                  "Client Minimal",                                 "Cliente Mínimo",                                 "Minimaler Download",                                            "Minimal Client",                 "Cliente Mínimo",                "Minimalny klient",                     "Minimal Client" },
            { "Home",                                                  "Accueil",                                 "Home",                               "Home",                                        "Home",                    "Home",                "Home",                     "Home" },
            { "Account",                                                  "Compte",                                 "Account",                                 "Account",                                             "Account",                 "Account",                "Account",                     "Account" },
            { "Votes",                                                  "Votes",                                 "Votes",                                 "Votes",                                              "Votes",                 "Votes",                "Votes",                     "Votes" },
            { "Addons",                                                  "Addons",                                 "Addons",                                 "Addons",                                              "Addons",                 "Addons",                 "Addons",                     "Addons" },
            { "Ladderboard",                                                  "Classement",                                 "Ladderboard",                                 "Ladderboard",                                         "Ladderboard",                 "Ladderboard",                "Ladderboard",                     "Ladderboard" },
            { "FAQ",                                                  "FAQ",                                 "FAQ",                                 "FAQ",                                          "FAQ",                 "FAQ",                "FAQ",                     "FAQ" },
            { "News",                                                  "Nouveautés",                                 "News",                                 "News",                                            "News",                 "News",                "News",                     "News" },
            { "Events",                                                  "Evènements",                                 "Events",                                 "Events",                                            "Events",                 "Events",                "Events",                     "Events" },
            { "Discord",                                                  "Discord",                                 "Discord",                                 "Discord",                                        "Discord",                 "Discord",                "Discord",                     "Discord" },
            { "Changelog",                                                  "Changelog",                                 "Changelog",                                 "Changelog",                                        "Changelog",                 "Changelog",                "Changelog",                     "Changelog" },
            { "Remember my choice",                                                  "Se rappeler de moi",                                 "Remember my choice",                                 "Remember my choice",                                        "Remember my choice",                 "Remember my choice",                "Remember my choice",                     "Remember my choice" },
            { "LOGIN",                                                  "CONNEXION",                                 "LOGIN",                                 "LOGIN",                                        "LOGIN",                 "LOGIN",                "LOGIN",                     "LOGIN" },
            { "REGISTER",                                                  "INSCRIPTION",                                 "REGISTER",                                 "REGISTER",                                        "REGISTER",                 "REGISTER",                "REGISTER",                     "REGISTER" },
            { "🔗 Visit Website",                                                  "🔗 Visitez le site",                                 "🔗 Visit Website",                                 "🔗 Visit Website",                                        "🔗 Visit Website",                 "🔗 Visit Website",                "🔗 Visit Website",                     "🔗 Visit Website" },
            { "Username",                                                  "Nom d'utilisateur",                                 "Username",                                 "Username",                                        "Username",                 "Username",                "Username",                     "Username" },
            { "Unstuck a character",                                                  "Débloquer un personnage",                                 "Unstuck a character",                                 "Unstuck a character",                                        "Unstuck a character",                 "Unstuck a character",                "Unstuck a character",                     "Unstuck a character" },
            { "UNSTUCK",                                                  "DEBLOQUER",                                 "UNSTUCK",                                 "UNSTUCK",                                        "UNSTUCK",                 "UNSTUCK",                "UNSTUCK",                     "UNSTUCK" },
            { "Last Login",                                                  "Dernière connexion",                                 "Last Login",                                 "Last Login",                                        "Last Login",                 "Last Login",                "Last Login",                     "Last Login" },
            { "Last IP",                                                  "Dernière IP",                                 "Last IP",                                 "Last IP",                                        "Last IP",                 "Last IP",                "Last IP",                     "Last IP" },
            { "Account status",                                                  "Status du compte",                                 "Account status",                                 "Account status",                                        "Account status",                 "Account status",                "Account status",                     "Account status" },
            { "CHARACTERS",                                                  "PERSONNAGES",                                 "CHARACTERS",                                 "CHARACTERS",                                        "CHARACTERS",                 "CHARACTERS",                "CHARACTERS",                     "CHARACTERS" },
            { "Select a character",                                                  "Sélectionner un personnage",                                 "Select a character",                                 "Select a character",                                        "Select a character",                 "Select a character",                "Select a character",                     "Select a character" },
            { "You have no characters..",                                                  "Vous n'avez pas de personnage",                                 "You have no characters..",                                 "You have no characters..",                                        "You have no characters..",                 "You have no characters..",                "You have no characters..",                     "You have no characters.." },
            { "Character Unstuck",                                                  "Personnage débloqué",                                 "Character Unstuck",                                 "Character Unstuck",                                        "Character Unstuck",                 "Character Unstuck",                "Character Unstuck",                     "Character Unstuck" },
            { "Would you like to unstuck",                                                  "Voulez vous débloquer",                                 "Would you like to unstuck",                                 "Would you like to unstuck",                                        "Would you like to unstuck",                 "Would you like to unstuck",                "Would you like to unstuck",                     "Would you like to unstuck" },
            { "Unstuck a character",                                                  "Débloquer un personnage",                                 "Unstuck a character",                                 "Unstuck a character",                                        "Unstuck a character",                 "Unstuck a character",                "Unstuck a character",                     "Unstuck a character" },
            { "Failed to unstuck character",                                                  "Impossible de débloquer le personnage",                                 "Failed to unstuck character",                                 "Failed to unstuck character",                                        "Failed to unstuck character",                 "Failed to unstuck character",                "Failed to unstuck character",                     "Failed to unstuck character" },
            { "NEVER",                                                  "JAMAIS",                                 "NEVER",                                 "NEVER",                                        "NEVER",                 "NEVER",                "NEVER",                     "NEVER" },
            { "( Level",                                                  "( Niveau",                                 "( Level",                                 "( Level",                                        "( Level",                 "( Level",                "( Level",                     "( Level" },
            { "VOTE TO EARN POINTS",                                                  "VOTE POUR GAGNER DES POINTS",                                 "VOTE TO EARN POINTS",                                 "VOTE TO EARN POINTS",                                        "VOTE TO EARN POINTS",                 "VOTE TO EARN POINTS",                "VOTE TO EARN POINTS",                     "VOTE TO EARN POINTS" },
            { "Cooldown left:",                                                  "Temps restant :",                                 "Cooldown left:",                                 "Cooldown left:",                                        "Cooldown left:",                 "Cooldown left:",                "Cooldown left:",                     "Cooldown left:" },
            { "Reward:",                                                  "Récompense :",                                 "Reward:",                                 "Reward:",                                        "Reward:",                 "Reward:",                "Reward:",                     "Reward:" },
            { "READY!",                                                  "PRET !",                                 "READY!",                                 "READY!",                                        "READY!",                 "READY!",                "READY!",                     "READY!" },
            { "Vote for this site!",                                                  "Votez pour ce site!",                                 "Vote for this site!",                                 "Vote for this site!",                                        "Vote for this site!",                 "Vote for this site!",                "Vote for this site!",                     "Vote for this site!" },
            { "You cannot vote for this site. Thank you try later!",                                                  "Vous ne pouvez pas voter pour ce site. Merci d'essayer plus tard !",                                 "You cannot vote for this site. Thank you try later!",                                 "You cannot vote for this site. Thank you try later!",                                        "You cannot vote for this site. Thank you try later!",                 "You cannot vote for this site. Thank you try later!",                "You cannot vote for this site. Thank you try later!",                     "You cannot vote for this site. Thank you try later!" },
            { "VOTE",                                                  "VOTER",                                 "VOTE",                                 "VOTE",                                        "VOTE",                 "VOTE",                "VOTE",                     "VOTE" },
            { "Author:",                                                  "Auteur :",                                 "Author:",                                 "Author:",                                        "Author:",                 "Author:",                "Author:",                     "Author:" },
            { "Version:",                                                  "Version :",                                 "Version:",                                 "Version:",                                        "Version:",                 "Version:",                "Version:",                     "Version:" },
            { "Size:",                                                  "Taille :",                                 "Size:",                                 "Size:",                                        "Size:",                 "Size:",                "Size:",                     "Size:" },
            { "REMOVE",                                                  "SUPPRIMER",                                 "REMOVE",                                 "REMOVE",                                        "REMOVE",                 "REMOVE",                "REMOVE",                     "REMOVE" },
            { "TOP ACTIVE PLAYERS",                                                  "TOP JOUEURS ACTIFS",                                 "TOP ACTIVE PLAYERS",                                 "TOP ACTIVE PLAYERS",                                        "TOP ACTIVE PLAYERS",                 "TOP ACTIVE PLAYERS",                "TOP ACTIVE PLAYERS",                     "TOP ACTIVE PLAYERS" },
            { "NAME",                                                  "NOM",                                 "NAME",                                 "NAME",                                        "NAME",                 "NAME",                "NAME",                     "NAME" },
            { "RACE",                                                  "RACE",                                 "RACE",                                 "RACE",                                        "RACE",                 "RACE",                "RACE",                     "RACE" },
            { "CLASS",                                                  "CLASSE",                                 "CLASS",                                 "CLASS",                                        "CLASS",                 "CLASS",                "CLASS",                     "CLASS" },
            { "LEVEL",                                                  "NIVEAU",                                 "LEVEL",                                 "LEVEL",                                        "LEVEL",                 "LEVEL",                "LEVEL",                     "LEVEL" },
            { "GAME TIME",                                                  "TEMPS DE JEU",                                 "GAME TIME",                                 "GAME TIME",                                        "GAME TIME",                 "GAME TIME",                "GAME TIME",                     "GAME TIME" },
            { "days",                                                  "jours",                                 "days",                                 "days",                                        "days",                 "days",                "days",                     "days" },
            { "hours",                                                  "heures",                                 "hours",                                 "hours",                                        "hours",                 "hours",                "hours",                     "hours" },
            { "minutes",                                                  "minutes",                                 "minutes",                                 "minutes",                                        "minutes",                 "minutes",                "minutes",                     "minutes" },
            { "MEMBERS",                                                  "MEMBRES",                                 "MEMBERS",                                 "MEMBERS",                                        "MEMBERS",                 "MEMBERS",                "MEMBERS",                     "MEMBERS" },
            { "CHANNELS",                                                  "CANAUX",                                 "CHANNELS",                                 "CHANNELS",                                        "CHANNELS",                 "CHANNELS",                "CHANNELS",                     "CHANNELS" },
            { "MEMBERS ONLINE",                                                  "MEMBRES EN LIGNE",                                 "MEMBERS ONLINE",                                 "MEMBERS ONLINE",                                        "MEMBERS ONLINE",                 "MEMBERS ONLINE",                "MEMBERS ONLINE",                     "MEMBERS ONLINE" },
            { "Loading..",                                                  "Chargement..",                                 "Loading..",                                 "Loading..",                                        "Loading..",                 "Loading..",                "Loading..",                     "Loading.." },
            { "LAUNCHER OPTIONS",                                                  "OPTIONS LAUNCHER",                                 "LAUNCHER OPTIONS",                                 "LAUNCHER OPTIONS",                                        "LAUNCHER OPTIONS",                 "LAUNCHER OPTIONS",                "LAUNCHER OPTIONS",                     "LAUNCHER OPTIONS" },
            { "Language:",                                                  "Langue :",                                 "Language:",                                 "Language:",                                        "Language:",                 "Language:",                "Language:",                     "Language:" },
            { "Auto Login:",                                                  "Connexion Auto :",                                 "Auto Login:",                                 "Auto Login:",                                        "Auto Login:",                 "Auto Login:",                "Auto Login:",                     "Auto Login:" },
            { "Auto Clear Cache:",                                                  "Cache Auto :",                                 "Auto Clear Cache:",                                 "Auto Clear Cache:",                                        "Auto Clear Cache:",                 "Auto Clear Cache:",                "Auto Clear Cache:",                     "Auto Clear Cache:" },
            { "Display Logs",                                                  "Afficher Logs",                                 "Display Logs",                                 "Display Logs",                                        "Display Logs",                 "Display Logs",                "Display Logs",                     "Display Logs" },
            { "GAME OPTIONS",                                                  "OPTIONS JEU",                                 "GAME OPTIONS",                                 "GAME OPTIONS",                                        "GAME OPTIONS",                 "GAME OPTIONS",                "GAME OPTIONS",                     "GAME OPTIONS" },
            { "Change Game Folder",                                                  "Changer Dossier Jeu",                                 "Change Game Folder",                                 "Change Game Folder",                                        "Change Game Folder",                 "Change Game Folder",                "Change Game Folder",                     "Change Game Folder" },
            { "Reinstall Game",                                                  "Réinstaller Jeu",                                 "Reinstall Game",                                 "Reinstall Game",                                        "Reinstall Game",                 "Reinstall Game",                "Reinstall Game",                     "Reinstall Game" },
            { "SERVER STATUS",                                                  "STATUS SERVEUR",                                 "SERVER STATUS",                                 "SERVER STATUS",                                        "SERVER STATUS",                 "SERVER STATUS",                "SERVER STATUS",                     "SERVER STATUS" },
            { "AUTO CLEAR CACHE",                                                  "CACHE AUTO",                                 "AUTO CLEAR CACHE",                                 "AUTO CLEAR CACHE",                                        "AUTO CLEAR CACHE",                 "AUTO CLEAR CACHE",                "AUTO CLEAR CACHE",                     "AUTO CLEAR CACHE" },
            { "AUTO LOGIN",                                                  "CONNEXION AUTO",                                 "AUTO LOGIN",                                 "AUTO LOGIN",                                        "AUTO LOGIN",                 "AUTO LOGIN",                "AUTO LOGIN",                     "AUTO LOGIN" },
            { "Enabled",                                                  "Activer",                                 "Enabled",                                 "Enabled",                                        "Enabled",                 "Enabled",                "Enabled",                     "Enabled" },
            { "Disabled",                                                  "Désactiver",                                 "Disabled",                                 "Disabled",                                        "Disabled",                 "Disabled",                "Disabled",                     "Disabled" },
            { "PLAY",                                                  "JOUER",                                 "PLAY",                                 "PLAY",                                        "PLAY",                 "PLAY",                "PLAY",                     "PLAY" },
            { "UPDATE",                                                  "MISE A JOUR",                                 "UPDATE",                                 "UPDATE",                                        "UPDATE",                 "UPDATE",                "UPDATE",                     "UPDATE" },
            { "INSTALL",                                                  "INSTALLER",                                 "INSTALL",                                 "INSTALL",                                        "INSTALL",                 "INSTALL",                "INSTALL",                     "INSTALL" },
            { "Insufficient disk space\r\n100 GB of free space is required",                                                  "Espace disque insuffisant\r\n100 GO minimum d'espace libre requis",                                 "Insufficient disk space\r\n100 GB of free space is required",                                 "Insufficient disk space\r\n100 GB of free space is required",                                        "Insufficient disk space\r\n100 GB of free space is required",                 "Insufficient disk space\r\n100 GB of free space is required",                "Insufficient disk space\r\n100 GB of free space is required",                     "Insufficient disk space\r\n100 GB of free space is required" },
            { "Error of connection occurred, thank you for verifying your internet connection",                                                  "Erreur de connexion détectée, merci de vérifier votre connexion internet",                                 "Error of connection occurred, thank you for verifying your internet connection",                                 "Error of connection occurred, thank you for verifying your internet connection",                                        "Error of connection occurred, thank you for verifying your internet connection",                 "Error of connection occurred, thank you for verifying your internet connection",                "Error of connection occurred, thank you for verifying your internet connection",                     "Error of connection occurred, thank you for verifying your internet connection" },
            { "The e-mail address or password is invalid!",                                                  "L'adresse e-mail ou le mot de passe est invalide !",                                 "The e-mail address or password is invalid!",                                 "The e-mail address or password is invalid!",                                        "The e-mail address or password is invalid!",                 "The e-mail address or password is invalid!",                "The e-mail address or password is invalid!",                     "The e-mail address or password is invalid!" },
            { "Failed to purchase article:\r\n \r\n",                                                  "Échec de l'achat de l'article :\r\n \r\n",                                 "Failed to purchase article:\r\n \r\n",                                 "Failed to purchase article:\r\n \r\n",                                        "Failed to purchase article:\r\n \r\n",                 "Failed to purchase article:\r\n \r\n",                "Failed to purchase article:\r\n \r\n",                     "Failed to purchase article:\r\n \r\n" },
            { "SHOP",                                                  "BOUTIQUE",                                 "SHOP",                                 "SHOP",                                        "SHOP",                 "SHOP",                "SHOP",                     "SHOP" },
            { "Select a character",                                                  "Sélectionner un personnage",                                 "Select a character",                                 "Select a character",                                        "Select a character",                 "Select a character",                "Select a character",                     "Select a character" },
            { "Total Cost",                                                  "Prix Total",                                 "Total Cost",                                 "Total Cost",                                        "Total Cost",                 "Total Cost",                "Total Cost",                     "Total Cost" },
            { "PURCHASE",                                                  "ACHETER",                                 "PURCHASE",                                 "PURCHASE",                                        "PURCHASE",                 "PURCHASE",                "PURCHASE",                     "PURCHASE" },
            { "CANCEL",                                                  "FERMER",                                 "CANCEL",                                 "CANCEL",                                        "CANCEL",                 "CANCEL",                "CANCEL",                     "CANCEL" },
            { "Please wait while we process your request..",                                                  "Merci de patienter pendant le traitement de la requête..",                                 "Please wait while we process your request..",                                 "Please wait while we process your request..",                                        "Please wait while we process your request..",                 "Please wait while we process your request..",                "Please wait while we process your request..",                     "Please wait while we process your request.." },
            { "Loading your characters..",                                                  "Chargement des personnages..",                                 "Loading your characters..",                                 "Loading your characters..",                                        "Loading your characters..",                 "Loading your characters..",                "Loading your characters..",                     "Loading your characters.." },
            { "Loading, please wait..",                                                  "Chargement, merci de patienter..",                                 "Loading, please wait..",                                 "Loading, please wait..",                                        "Loading, please wait..",                 "Loading, please wait..",                "Loading, please wait..",                     "Loading, please wait.." },
            { "All Categories",                                                  "Toutes catégories",                                 "All Categories",                                 "All Categories",                                        "All Categories",                 "All Categories",                "All Categories",                     "All Categories" },
            { "Buy",                                                  "Acheter des",                                 "Buy",                                 "Buy",                                        "Buy",                 "Buy",                "Buy",                     "Buy" }
        };


        /// <summary>
        /// Picks the column from the two-letter language of the given culture; region and script
        /// are ignored. For example, "fr-CA" and "fr-FR" both yield "fr" and select LANG_FR, and
        /// "pt-BR" yields "pt" and selects LANG_PT. A null culture throws
        /// NullReferenceException here, because TwoLetterISOLanguageName is read with no check.
        /// </summary>
        public TranslatorMgr(System.Globalization.CultureInfo currentCulture)
        {
            // Get culture used
            switch (currentCulture.TwoLetterISOLanguageName)
            {
                // TwoLetterISOLanguageName is a lower-case language code, so each label here is
                // lower case. For example, "en-US" and "en-GB" both arrive here as "en".
                case "en":
                    _currentCulture = CultureType.LANG_EN;
                    break;
                // Every regional French culture arrives as "fr" and reads the single French
                // column, because no region has its own column.
                case "fr":
                    _currentCulture = CultureType.LANG_FR;
                    break;
                // Spanish cultures from any region arrive here as "es".
                case "es":
                    _currentCulture = CultureType.LANG_ES;
                    break;
                // Every German culture arrives here as "de", whatever its region.
                case "de":
                    _currentCulture = CultureType.LANG_DE;
                    break;
                // This selects column 4, where several cells repeat the English text.
                case "ru":
                    _currentCulture = CultureType.LANG_RU;
                    break;
                // Besides pt-BR, pt-PT also reports "pt", so Portuguese from Portugal reads the
                // same column.
                case "pt":
                    _currentCulture = CultureType.LANG_PT;
                    break;
                // Polish cultures report "pl" and select column 6.
                case "pl":
                    _currentCulture = CultureType.LANG_PL;
                    break;
                // Both the Latin-script and Cyrillic-script Serbian cultures report "sr", so each
                // of them reads this column's Latin-letter cells.
                case "sr":
                    _currentCulture = CultureType.LANG_SR;
                    break;
                // Every language without a case lands here. The invariant culture reports "iv"
                // and also ends up on English.
                default:
                    // Because this branch chooses English instead of failing, _currentCulture
                    // always holds a valid column 0 to 7 after construction. Only a later
                    // assignment to the public field can move it outside that range.
                    _currentCulture = CultureType.LANG_EN;
                    break;
            }
        }

        /// <summary>
        /// Turns the stored column back into a culture-name string. The string is fixed per column
        /// and does not come from the CultureInfo that was passed to the constructor, so an
        /// instance built from "fr-CA" returns "fr-FR". Only five of the eight CultureType values
        /// have their own case.
        /// </summary>
        public string GetCurrentCulture(){
            // The switch reads the field each time, so assigning _currentCulture after
            // construction changes both this result and the GetTranslate column.
            switch(_currentCulture)
            {
                // Each case returns the two-letter code, a hyphen and the same code in upper case.
                // For example, LANG_DE returns "de-DE".
                case CultureType.LANG_EN:
                    return "en-EN";
                case CultureType.LANG_FR:
                    return "fr-FR";
                case CultureType.LANG_ES:
                    return "es-ES";
                case CultureType.LANG_DE:
                    return "de-DE";
                case CultureType.LANG_RU:
                    return "ru-RU";
                // LANG_PT, LANG_PL, LANG_SR and any number cast to CultureType outside 0 to 7
                // reach this branch, and all of them get the same fixed string.
                default:
                    return "enEN";
            }
        }

        /// <summary>
        /// Reads a single cell whose row is the id's integer value and whose column is the stored
        /// CultureType. For example, with _currentCulture set to LANG_DE, WELCOME (13) reads
        /// translateTable[13, 3] and returns "Willkommen". No formatting is applied, so
        /// DOWNLOAD_STATUS comes back with its placeholders in place.
        /// </summary>
        public string GetTranslate(TranslateIds TranslateId)
        {
            // Only the upper bound is checked. MAX_TRANSLATE (129) and any larger cast value take
            // this branch, and since 129 is the row count, every defined text id passes. A
            // negative cast such as (TranslateIds)(-1) passes this test and then throws
            // IndexOutOfRangeException at the array read.
            if (TranslateId >= TranslateIds.MAX_TRANSLATE)
            {
                // Returns text instead of throwing. Enum.ToString gives the member name for a
                // defined value, so MAX_TRANSLATE yields "Error : MAX_TRANSLATE", and it gives the
                // plain number for an undefined value, so a cast 200 yields "Error : 200". This
                // message is in English whichever column is selected.
                return "Error : " + TranslateId.ToString();
            }
            // Both indices are enum values cast to int, so the member order of each enum and the
            // row and column order of the table must stay in step. The column is not range-checked
            // here.
            return translateTable[(int)TranslateId, (int)_currentCulture];
        }
    }
}
