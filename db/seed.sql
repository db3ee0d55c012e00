-- Seed data that the fixtures expect. Rows use explicit ids; the sequences are moved past them.

INSERT INTO language (id, code, name, description, is_horizontal, fallback_language_id) VALUES
    (1, 'en-us', 'English (United States)', 'English from the United States.', false, NULL),
    (2, 'pt-PT', 'Portuguese (Portugal)', 'Portuguese from Portugal.', false, NULL),
    (3, 'Gov', 'Government', 'Government scope.', true, NULL);
SELECT setval('language_id_seq', (SELECT max(id) FROM language));

-- Group types: 0 Label, 1 LabelNrf, 2 Layout, 3 LoadedFromDataBaseClient.
INSERT INTO sentence_group (id, code, description, group_type) VALUES
    (1, 'Global.Actions', 'Actions shared by every application.', 1),
    (2, 'Translator.Core.TranslationManagement', 'Translator: translation management page.', 0),
    (3, 'Translator.Core.LanguageManagement', 'Translator: language management page.', 0),
    (4, 'Marketplace.Common', 'Marketplace: common pages.', 0),
    (5, 'Marketplace.Common.WorkArea', 'Marketplace: work area.', 0),
    (6, 'Marketplace.Messages.MessageManagement', 'Marketplace: messages page.', 0);
SELECT setval('sentence_group_id_seq', (SELECT max(id) FROM sentence_group));

-- Sentence types: 0 BaseSentence, 1 Generic, 2 PageTitle, 3 Title1, 4 GridTitle, 5 Label,
-- 6 HelpText, 7 ShortText, 8 Either, 9 TextComments, 10 GeoLocation.
-- The column links have no value of their own: they fall back to the Global.Actions sentences.
INSERT INTO sentence (id, code, description, sentence_type, group_id, fallback_sentence_id) VALUES
    (1, 'Global.Actions.Accept', '', 1, 1, NULL),
    (2, 'Global.Actions.Activate', '', 1, 1, NULL),
    (3, 'Global.Actions.Add', '', 1, 1, NULL),
    (4, 'Global.Actions.Back', '', 1, 1, NULL),
    (5, 'Global.Actions.Cancel', '', 1, 1, NULL),
    (6, 'Global.Actions.Close', '', 1, 1, NULL),
    (7, 'Global.Actions.Create', '', 1, 1, NULL),
    (8, 'Global.Actions.Delete', '', 1, 1, NULL),
    (9, 'Global.Actions.Detail', '', 1, 1, NULL),
    (10, 'Global.Actions.Edit', '', 1, 1, NULL),
    (11, 'Global.Actions.Remove', '', 1, 1, NULL),
    (12, 'Global.Actions.Save', '', 1, 1, NULL),
    (13, 'Translator.Core.TranslationManagement', '', 2, 2, NULL),
    (14, 'Translator.Core.TranslationManagement.LanguageManagementLink1', '', 3, 2, NULL),
    (15, 'Translator.Core.TranslationManagement.SentenceManagementLink1', '', 3, 2, NULL),
    (16, 'Translator.Core.TranslationManagement.SentenceGroupManagementLink1', '', 3, 2, NULL),
    (17, 'Translator.Core.TranslationManagement.HorizontalLanguageManagementLink1', '', 3, 2, NULL),
    (18, 'Translator.Core.LanguageManagement', '', 2, 3, NULL),
    (19, 'Translator.Core.LanguageManagement.LastModifiedLanguages_GridTitle', '', 4, 3, NULL),
    (20, 'Translator.Core.LanguageManagement.AllLanguages_GridTitle', '', 4, 3, NULL),
    (21, 'Translator.Core.LanguageManagement.SearchWidget', '', 3, 3, NULL),
    (22, 'Translator.Core.LanguageManagement.EditColLink', '', 3, 3, 10),
    (23, 'Translator.Core.LanguageManagement.DisplayColLink', '', 3, 3, 9),
    (24, 'Translator.Core.LanguageManagement.CreateBoxLink', '', 3, 3, 7),
    (25, 'Marketplace.Common.WorkArea', '', 2, 5, NULL),
    (26, 'Marketplace.Common.WorkArea.BreadCrumb', '', 3, 5, NULL),
    (27, 'Marketplace.Common.WorkArea.Dashboard', '', 3, 5, NULL),
    (28, 'Marketplace.Common.WorkArea.GetStarted', '', 3, 5, NULL),
    (29, 'Marketplace.Common.ConfigurationManagement', '', 2, 4, NULL),
    (30, 'Marketplace.Common.MyCompanyData', '', 2, 4, NULL),
    (31, 'Marketplace.Common.MoreOptions', '', 2, 4, NULL),
    (32, 'Marketplace.Messages.MessageManagement', '', 2, 6, NULL);
SELECT setval('sentence_id_seq', (SELECT max(id) FROM sentence));

-- Master (en-us, 1) texts, then a few pt-PT (2) ones.
INSERT INTO sentence_value (id, sentence_id, language_id, value) VALUES
    (1, 1, 1, 'Accept'),
    (2, 2, 1, 'Activate'),
    (3, 3, 1, 'Add'),
    (4, 4, 1, 'Back'),
    (5, 5, 1, 'Cancel'),
    (6, 6, 1, 'Close'),
    (7, 7, 1, 'Create'),
    (8, 8, 1, 'Delete'),
    (9, 9, 1, 'Detail'),
    (10, 10, 1, 'Edit'),
    (11, 11, 1, 'Remove'),
    (12, 12, 1, 'Save'),
    (13, 13, 1, 'TranslationManagement'),
    (14, 14, 1, 'Language Management'),
    (15, 15, 1, 'Sentence Translation Management'),
    (16, 16, 1, 'Sentence Groups Translation Management'),
    (17, 17, 1, 'Scope Management'),
    (18, 18, 1, 'Language Management'),
    (19, 19, 1, 'LAST MODIFIED LANGUAGES'),
    (20, 20, 1, 'ALL LANGUAGES'),
    (21, 21, 1, 'Search for Language'),
    (25, 25, 1, 'Home'),
    (26, 26, 1, ' Work Area'),
    (27, 27, 1, 'Dashboard'),
    (28, 28, 1, 'Get Started'),
    (29, 29, 1, 'Configuration'),
    (30, 30, 1, 'My Company'),
    (31, 31, 1, 'More Options'),
    (32, 32, 1, 'Messages'),
    (101, 1, 2, 'Aceitar'),
    (105, 5, 2, 'Cancelar'),
    (112, 12, 2, 'Guardar'),
    (118, 18, 2, 'Gestão de Línguas');
SELECT setval('sentence_value_id_seq', (SELECT max(id) FROM sentence_value));
