-- Tables and columns that the SQL in src/ reads and writes.
CREATE TABLE IF NOT EXISTS m_configuration (
    name VARCHAR(100) NOT NULL PRIMARY KEY,
    value TEXT,
    date_upd DATETIME NULL
);

CREATE TABLE IF NOT EXISTS sale_order_header (
    sale_order_id VARCHAR(50) NOT NULL PRIMARY KEY,
    reference_order_number VARCHAR(100),
    tracking_number VARCHAR(100),
    sale_order_status_id INT,
    shipping_status VARCHAR(100),
    carrier_shipping_status VARCHAR(200),
    carrier_date_tracking DATETIME NULL
);

CREATE TABLE IF NOT EXISTS sale_order_detail (
    sale_order_detail_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sale_order_id VARCHAR(50) NOT NULL,
    sale_order_status_id INT,
    KEY (sale_order_id)
);

CREATE TABLE IF NOT EXISTS sale_order_tracking (
    sale_order_tracking_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sale_order_id VARCHAR(50) NOT NULL,
    sale_order_detail_id INT,
    sale_order_status_id INT,
    user_id INT,
    date_created DATETIME,
    KEY (sale_order_id)
);

CREATE TABLE IF NOT EXISTS sale_order_tracking_history (
    sale_order_tracking_history_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sale_order_id VARCHAR(50) NOT NULL,
    carrier_name VARCHAR(100),
    tracking_number VARCHAR(100),
    status_name VARCHAR(200),
    date_tracking DATETIME,
    date_created DATETIME,
    KEY (sale_order_id)
);

CREATE TABLE IF NOT EXISTS shipping_label_info (
    shipping_label_info_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sale_order_id VARCHAR(50) NOT NULL,
    tracking_number VARCHAR(100),
    shipment_type VARCHAR(10),
    status_tracking VARCHAR(200),
    date_tracking DATETIME NULL,
    KEY (sale_order_id)
);

CREATE TABLE IF NOT EXISTS pcg_request (
    pcg_request_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    request_str TEXT,
    response_str TEXT,
    purchase_order_id VARCHAR(100),
    sale_order_id VARCHAR(50),
    date_created DATETIME,
    source VARCHAR(100),
    user_id INT,
    KEY (sale_order_id)
);

CREATE TABLE IF NOT EXISTS tracking_status_Zentator (
    tracking_status_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sale_order_id VARCHAR(50),
    estatus VARCHAR(100),
    status_api VARCHAR(100),
    request_str TEXT,
    response_str MEDIUMTEXT,
    referencia VARCHAR(100),
    tracking_number VARCHAR(100),
    source VARCHAR(100),
    date_create DATETIME,
    cooment VARCHAR(200),
    status_num INT,
    KEY (sale_order_id)
);
