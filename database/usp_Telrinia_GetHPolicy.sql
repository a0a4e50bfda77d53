-- A policy for the policy editor (0 or an unknown PolicyID: a new one): its name (no row for a new one);
-- every setting with the policy's value and no-override flag ('True'/'False'), by group; the items of the
-- drop-down settings; the protocols each setting applies to. p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_GetHPolicy;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_GetHPolicy(
    IN p_intLang     INT,
    IN p_intPolicyID INT)
BEGIN
    SELECT DisplayName FROM policies WHERE PolicyID = p_intPolicyID;

    SELECT f.FieldID, f.FieldName, f.EngFieldName, f.ControlType, f.GroupName, IFNULL(v.Value, '') AS EngValue,
           IF(IFNULL(v.NoOverride, 0) = 1, 'True', 'False') AS NoOverride, f.HelpText, f.ToggleItem, f.ToggleValue
    FROM PolicyFields f
    LEFT JOIN PolicyValues v ON v.FieldID = f.FieldID AND v.PolicyID = p_intPolicyID
    ORDER BY (SELECT MIN(g.FieldID) FROM PolicyFields g WHERE g.GroupName = f.GroupName), f.SortOrder;

    SELECT FieldID, Value, EngValue FROM PolicyFieldOptions ORDER BY FieldID, SortOrder;

    SELECT FieldID, ProtocolID FROM PolicyFieldProtocols ORDER BY FieldID, ProtocolID;
END//
DELIMITER ;
