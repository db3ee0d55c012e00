-- Tables of the translation store. Enums are stored as integers; every table carries the audit
-- columns that BaseEntity stamps on save.

CREATE TABLE language (
    id bigserial PRIMARY KEY,
    code text NOT NULL,
    name text,
    description text,
    is_horizontal boolean NOT NULL,
    fallback_language_id bigint REFERENCES language (id),
    last_modified_by text,
    last_modified_on timestamptz
);

CREATE TABLE sentence_group (
    id bigserial PRIMARY KEY,
    code text NOT NULL,
    description text,
    group_type integer NOT NULL,
    last_modified_by text,
    last_modified_on timestamptz
);

CREATE TABLE sentence (
    id bigserial PRIMARY KEY,
    code text NOT NULL,
    description text,
    sentence_type integer NOT NULL,
    group_id bigint REFERENCES sentence_group (id),
    fallback_sentence_id bigint REFERENCES sentence (id),
    last_modified_by text,
    last_modified_on timestamptz
);

CREATE TABLE sentence_value (
    id bigserial PRIMARY KEY,
    sentence_id bigint NOT NULL REFERENCES sentence (id),
    language_id bigint NOT NULL REFERENCES language (id),
    value text,
    last_modified_by text,
    last_modified_on timestamptz
);
