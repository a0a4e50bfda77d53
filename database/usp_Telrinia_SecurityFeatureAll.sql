-- Every administrative feature (Type 0: its RefConstant as SecurityConstant, its name as Permission) followed
-- by the permissions of each (Type 1: RefConstant names the feature), as the role permission popup lists them.
DROP PROCEDURE IF EXISTS usp_Telrinia_SecurityFeatureAll;
DELIMITER //
CREATE PROCEDURE usp_Telrinia_SecurityFeatureAll()
BEGIN
    SELECT SecurityConstant, RefConstant, Type, Permission
    FROM (SELECT DISTINCT RefConstant AS SecurityConstant, 0 AS RefConstant, 0 AS Type, TaskDescription AS Permission
          FROM SecurityFeatures
          UNION ALL
          SELECT SecurityConstant, RefConstant, 1, Permission FROM SecurityFeatures) f
    ORDER BY Type, SecurityConstant;
END//
DELIMITER ;
