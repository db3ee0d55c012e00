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
