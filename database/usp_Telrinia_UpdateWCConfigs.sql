-- Saves one web client setting (008 ManageWebClient.aspx and its smart card provider popup, adconfigs.aspx).
-- A setting kept per language (a row of Configuration with LCID p_intLang, e.g. 'motd') is saved for that
-- language, any other in its one row (LCID 0; added when there is none). WebClientCSP0n puts the smart card
-- provider p_chrFieldValue at place n of WebClientCSP, in place of the one there; a provider already listed
-- moves to n when n is inside the list (the console's reordering and its rewrite after a delete), and stays where
-- it is when n is past the list's last place (Create with a name that exists). p_chrUpdater and p_intLCID are
-- taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_UpdateWCConfigs;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_UpdateWCConfigs(
    IN p_chrFieldName  VARCHAR(100),
    IN p_chrFieldValue VARCHAR(4000),
    IN p_chrUpdater    VARCHAR(450),
    IN p_intLang       INT,
    IN p_intLCID       INT)
BEGIN
    DECLARE place INT;
    DECLARE lastPlace INT;

    IF p_chrFieldName LIKE 'WebClientCSP%' THEN
        SET place = CAST(SUBSTRING(p_chrFieldName, 13) AS UNSIGNED);
        SET lastPlace = (SELECT MAX(Position) FROM WebClientCSP);
        DELETE FROM WebClientCSP WHERE Position = place AND CSP <> p_chrFieldValue;
        INSERT INTO WebClientCSP (CSP, Position) VALUES (p_chrFieldValue, place)
        ON DUPLICATE KEY UPDATE Position = IF(place <= lastPlace, place, Position);
    ELSEIF EXISTS (SELECT 1 FROM Configuration WHERE FieldName = p_chrFieldName AND LCID = IFNULL(p_intLang, 0)) THEN
        UPDATE Configuration SET FieldValue = p_chrFieldValue WHERE FieldName = p_chrFieldName AND LCID = p_intLang;
    ELSE
        INSERT INTO Configuration (FieldName, FieldValue) VALUES (p_chrFieldName, p_chrFieldValue)
        ON DUPLICATE KEY UPDATE FieldValue = VALUES(FieldValue);
    END IF;
END//
DELIMITER ;
