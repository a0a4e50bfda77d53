-- The power consumption report (008 PowerConsumptionReport.aspx, PC-DataCenter.rdlc): the enclosures' readings
-- (PowerConsumption) from p_chrFrom through the day of p_chrTo, for the data centers (p_intDataLevel 0) or the
-- racks (1) that p_chrDataCenter names ('<Parameters ><DataCenters DataCenter=".." Rack=".." />...</Parameters>',
-- HTML-encoded; an empty DataCenter is every data center, no Rack every rack of it), per p_chrTimeInterval
-- (hour, the default; day, week, month): the data center, the rack (empty for a data center), the period's start
-- (Time), the power drawn on average by all its enclosures together (Power), the average and the highest single
-- reading (Average, Peak), all in kW. p_chrRack, p_chrEnclosure and p_intLang are taken and not used.
DROP PROCEDURE IF EXISTS usp_Telrinia_ReportPowerConsumption;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_ReportPowerConsumption(
    IN p_chrFrom         DATETIME,
    IN p_chrTo           DATETIME,
    IN p_chrTimeInterval VARCHAR(10),
    IN p_intLang         INT,
    IN p_chrDataCenter   LONGTEXT,
    IN p_chrRack         VARCHAR(64),
    IN p_chrEnclosure    VARCHAR(64),
    IN p_intDataLevel    INT)
BEGIN
    DECLARE v_count INT;
    DECLARE i INT DEFAULT 1;

    DROP TEMPORARY TABLE IF EXISTS tmp_PCSelection;
    CREATE TEMPORARY TABLE tmp_PCSelection (DataCenter VARCHAR(255) NOT NULL, Rack VARCHAR(64) NULL);
    SET v_count = IFNULL(ExtractValue(p_chrDataCenter, 'count(/Parameters/DataCenters)'), 0);
    WHILE i <= v_count DO
        INSERT INTO tmp_PCSelection
        SELECT REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(p_chrDataCenter, CONCAT('/Parameters/DataCenters[', i, ']/@DataCenter')),
                   '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&#39;', ''''), '&amp;', '&'),
               IF(ExtractValue(p_chrDataCenter, CONCAT('count(/Parameters/DataCenters[', i, ']/@Rack)')) = 0, NULL,
                  REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(p_chrDataCenter, CONCAT('/Parameters/DataCenters[', i, ']/@Rack')),
                   '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&#39;', ''''), '&amp;', '&'));
        SET i = i + 1;
    END WHILE;

    SELECT b.DataCenter, IF(IFNULL(p_intDataLevel, 0) = 0, '', b.Rack) AS Rack,
           DATE_FORMAT(b.Bucket, CASE p_chrTimeInterval WHEN 'day' THEN '%Y/%m/%d' WHEN 'week' THEN '%Y/%m/%d'
                                                         WHEN 'month' THEN '%Y/%m' ELSE '%Y/%m/%d %H:00' END) AS Time,
           ROUND(SUM(b.Power) / COUNT(DISTINCT b.ReadingDate), 2) AS Power,
           ROUND(AVG(b.Power), 2) AS Average,
           ROUND(MAX(b.Power), 2) AS Peak
    FROM (SELECT d.DataCenter, IFNULL(e.Rack, '') AS Rack, p.ReadingDate, p.Power,
                 CAST(CASE p_chrTimeInterval
                          WHEN 'day' THEN DATE(p.ReadingDate)
                          WHEN 'week' THEN DATE(p.ReadingDate) - INTERVAL WEEKDAY(p.ReadingDate) DAY
                          WHEN 'month' THEN DATE_FORMAT(p.ReadingDate, '%Y-%m-01')
                          ELSE DATE_FORMAT(p.ReadingDate, '%Y-%m-%d %H:00:00') END AS DATETIME) AS Bucket
          FROM PowerConsumption p
          JOIN Enclosures e ON e.EnclosureID = p.EnclosureID
          JOIN DataCenters d ON d.DataCenterID = e.DataCenterID
          WHERE (p_chrFrom IS NULL OR p.ReadingDate >= p_chrFrom)
            AND (p_chrTo IS NULL OR p.ReadingDate < DATE(p_chrTo) + INTERVAL 1 DAY)
            AND (v_count = 0 OR EXISTS (SELECT 1 FROM tmp_PCSelection s
                                        WHERE (s.DataCenter = '' OR s.DataCenter = d.DataCenter)
                                          AND (s.Rack IS NULL OR s.Rack = e.Rack)))) b
    GROUP BY b.DataCenter, IF(IFNULL(p_intDataLevel, 0) = 0, '', b.Rack), b.Bucket
    ORDER BY b.DataCenter, Rack, b.Bucket;

    DROP TEMPORARY TABLE tmp_PCSelection;
END//
DELIMITER ;
