-- Seed data that the fixtures expect. Rows use explicit ids; the sequences are moved past them.

INSERT INTO language (id, code, name, description, is_horizontal, fallback_language_id) VALUES
    (1, 'en-us', 'English (United States)', 'English from the United States.', false, NULL),
    (2, 'pt-PT', 'Portuguese (Portugal)', 'Portuguese from Portugal.', false, NULL),
    (3, 'Gov', 'Government', 'Government scope.', true, NULL);
SELECT setval('language_id_seq', (SELECT max(id) FROM language));
