-- Changes the monitor layout p_chrOldID (defined here or only saved by access devices): its description and,
-- when p_chrMonitorLayoutID differs, its ID, also in the devices' layouts and the users' assignments under it;
-- an ID another layout has is refused. p_chrUpdater and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_SAM_UpdateMLO;
DELIMITER //
CREATE PROCEDURE usp_SAM_UpdateMLO(
    IN p_chrMonitorLayoutID VARCHAR(255),
    IN p_chrDescription     VARCHAR(1000),
    IN p_chrOldID           VARCHAR(255),
    IN p_chrUpdater         VARCHAR(450),
    IN p_intLang            INT)
BEGIN
    IF TRIM(p_chrMonitorLayoutID) <> TRIM(p_chrOldID)
       AND (EXISTS (SELECT 1 FROM MLOs WHERE MonitorLayoutID = TRIM(p_chrMonitorLayoutID))
            OR EXISTS (SELECT 1 FROM MonitorLayouts WHERE MonitorLayoutID = TRIM(p_chrMonitorLayoutID))) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Stored Procedure Failed|The monitor layout already exists.';
    END IF;
    INSERT IGNORE INTO MLOs (MonitorLayoutID) VALUES (TRIM(p_chrOldID));
    UPDATE MLOs SET MonitorLayoutID = TRIM(p_chrMonitorLayoutID), Description = p_chrDescription
    WHERE MonitorLayoutID = TRIM(p_chrOldID);
    UPDATE MonitorLayouts SET MonitorLayoutID = TRIM(p_chrMonitorLayoutID) WHERE MonitorLayoutID = TRIM(p_chrOldID);
    UPDATE UserStaticAssignments SET MonitorLayoutID = TRIM(p_chrMonitorLayoutID) WHERE MonitorLayoutID = TRIM(p_chrOldID);
END//
DELIMITER ;
