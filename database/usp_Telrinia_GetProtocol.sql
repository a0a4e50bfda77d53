-- The session protocols the policy editor filters its settings by. p_intLang is taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_GetProtocol;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_GetProtocol(
    IN p_intLang INT)
BEGIN
    SELECT ProtocolName, ProtocolID FROM Protocols ORDER BY ProtocolID;
END//
DELIMITER ;
