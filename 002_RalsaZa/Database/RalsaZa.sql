-- RalsaZa: the tables and stored procedures that iReal calls (T-SQL; batches end with GO).

-- ==== Projects, products, notifications and the marker table (part 1) ====


-- ==== end of part 1 ====

-- ==== Marker kinds (part 2) ====


-- ==== end of part 2 ====

-- ==== AR objects, items and actions (part 3) ====


-- ==== end of part 3 ====
