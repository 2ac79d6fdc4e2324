#!/usr/bin/env bash
# Starts MariaDB when it is not running, then creates the database and user that the tests and
# the examples connect with (phantom/phantom on localhost). Run as root.
set -e
mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS phantom;
  CREATE USER IF NOT EXISTS 'phantom'@'localhost' IDENTIFIED BY 'phantom';
  GRANT ALL ON phantom.* TO 'phantom'@'localhost';"
