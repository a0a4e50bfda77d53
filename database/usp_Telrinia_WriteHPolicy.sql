-- Saves a policy from the policy editor (PolicyID 0: a new one): p_chrParamXML is
-- <Parameters Name="..."><Field ID=".." Value=".." NOvr="0|1"/>...</Parameters> (the name of the
-- 'Global Policy' comes with "%20;" for its spaces). The drive redirection setting (RDP6REDIRECTDRIVES),
-- when on, stores the drive filter p_chrDrives ("X:n;..."). A name another policy has is refused.
-- p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_WriteHPolicy;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_WriteHPolicy(
    IN p_chrParamXML  LONGTEXT,
    IN p_intPolicyID  INT,
    IN p_chrUpdater   VARCHAR(450),
    IN p_chrDrives    VARCHAR(1000),
    IN p_intLang      INT)
BEGIN
    DECLARE policyName VARCHAR(255);
    DECLARE policy INT;
    DECLARE fieldCount, i, fld INT;
    DECLARE val VARCHAR(1000);
    DECLARE msg VARCHAR(512);

    IF IFNULL(p_chrParamXML, '') <> '' THEN
        SET policyName = TRIM(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(
            ExtractValue(p_chrParamXML, '/Parameters/@Name'), '%20;', ' '), '&quot;', '"'), '&apos;', ''''),
            '&lt;', '<'), '&gt;', '>'), '&amp;', '&'));
        IF EXISTS (SELECT 1 FROM policies WHERE DisplayName = policyName AND PolicyID <> IFNULL(p_intPolicyID, 0)) THEN
            SET msg = CONCAT('ERRTAG_POLICY_EXISTS|A policy named "', policyName, '" already exists.');
            SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = msg;
        END IF;

        SELECT PolicyID INTO policy FROM policies WHERE PolicyID = p_intPolicyID;
        IF policy IS NULL THEN
            INSERT INTO policies (DisplayName, Updater, LastUpdate) VALUES (policyName, p_chrUpdater, NOW());
            SET policy = LAST_INSERT_ID();
        ELSE
            UPDATE policies SET DisplayName = policyName, Updater = p_chrUpdater, LastUpdate = NOW()
            WHERE PolicyID = policy;
        END IF;

        SET fieldCount = ExtractValue(p_chrParamXML, 'count(/Parameters/Field)');
        SET i = 1;
        WHILE i <= fieldCount DO
            SET fld = ExtractValue(p_chrParamXML, '/Parameters/Field[$i]/@ID');
            SET val = REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(
                ExtractValue(p_chrParamXML, '/Parameters/Field[$i]/@Value'), '&quot;', '"'), '&apos;', ''''),
                '&lt;', '<'), '&gt;', '>'), '&amp;', '&');
            IF EXISTS (SELECT 1 FROM PolicyFields f
                       WHERE f.FieldID = fld AND f.EngFieldName = 'RDP6REDIRECTDRIVES') THEN
                SET val = IF(val = '1', IFNULL(p_chrDrives, ''), '');
            END IF;
            INSERT INTO PolicyValues (PolicyID, FieldID, Value, NoOverride)
            SELECT policy, f.FieldID, val, ExtractValue(p_chrParamXML, '/Parameters/Field[$i]/@NOvr') = '1'
            FROM PolicyFields f WHERE f.FieldID = fld
            ON DUPLICATE KEY UPDATE Value = VALUES(Value), NoOverride = VALUES(NoOverride);
            SET i = i + 1;
        END WHILE;
    END IF;
END//
DELIMITER ;
